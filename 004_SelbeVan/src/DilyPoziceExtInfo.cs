using System;

namespace SelbeVan
{
    /// <summary>
    /// Position part line that also carries the subgroup Guid.
    /// </summary>
    public class DilyPoziceExtInfo : DilyPozice
    {
        public System.Guid CisloPodskupinyID { get; set; }
    }
}
