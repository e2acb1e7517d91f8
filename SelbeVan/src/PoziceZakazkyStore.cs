/*
 * Extends PoziceZakazky with an Otvirani entity, a short SmerOtvirani and a KlikaID. The base()
 * call first fills the eight Kridla entries, then the body sets the added fields.
 */
namespace SelbeVan
{
    using System;

    public partial class PoziceZakazkyStore : PoziceZakazky
    {
        public Otvirani Otvirani { get; set; }
        public short SmerOtvirani { get; set; }
        public Guid KlikaID { get; set; }

        public PoziceZakazkyStore() : base()
        {
            // A fresh Otvirani runs its own constructor, which creates its two empty collections,
            // so Otvirani is not null on a new instance. The values 0 and Guid.Empty set next
            // equal the type defaults.
            Otvirani = new Otvirani();
            SmerOtvirani = 0;
            KlikaID = Guid.Empty;
        }
    }
}
