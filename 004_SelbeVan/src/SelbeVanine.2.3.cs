using System;
using SeldaNorData;
namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        

    }
}
