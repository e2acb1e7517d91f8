/*
 * Value holder for one Dil2VariantaID with its VariantaID, DilID, VlastnostID and string Hodnota,
 * set through properties or the five-argument constructor, and printable through ToString.
 */
using System;
using System.Text;

namespace SelbeVan
{
    public class HodnotaVariant
    {
        #region Properties
        public Guid Dil2VariantaID { get; set; }

        public Guid VariantaID { get; set; }

        public Guid DilID { get; set; }

        public Guid VlastnostID { get; set; }

        public String Hodnota { get; set; }
        #endregion

        #region Constructors
        public HodnotaVariant() { }

        public HodnotaVariant(Guid aDil2VariantaID, Guid aVariantaID, Guid aDilID, Guid aVlastnostID, String aHodnota)
        {
            this.Dil2VariantaID = aDil2VariantaID;
            this.VariantaID = aVariantaID;
            this.DilID = aDilID;
            this.VlastnostID = aVlastnostID;
            this.Hodnota = aHodnota;
        }
        #endregion

        #region Functions
        public override String ToString()
        {
            // Output has four lines, each ending in a newline: Dil2VariantaID and Varianta share
            // the first because Append adds no break, then Dil, Vlastnost and Hodnota; a null
            // Hodnota prints as empty.
            StringBuilder sb = new StringBuilder("Dil2VariantaID = ");
            sb.Append(this.Dil2VariantaID.ToString());
            sb.AppendLine(" Varianta = " + this.VariantaID.ToString());
            sb.AppendLine(" Dil = " + this.DilID.ToString());
            sb.AppendLine(" Vlastnost = " + this.VlastnostID.ToString());
            sb.AppendLine(" Hodnota = " + this.Hodnota);
            return sb.ToString();
        }
        #endregion
    }
}
