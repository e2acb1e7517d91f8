using System;
namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        

    }
}
