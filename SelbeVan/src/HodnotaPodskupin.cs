/*
 * Value holder pairing a PodskupinaID, VariantaID and VlastnostID with a string Hodnota, set
 * through properties or the four-argument constructor, and printable through ToString.
 */
using System;
using System.Text;

namespace SelbeVan
{
    public class HodnotaPodskupin
    {
        #region Properties
        public Guid PodskupinaID { get; set; }

        public Guid VariantaID { get; set; }

        public Guid VlastnostID { get; set; }

        public String Hodnota { get; set; }
        #endregion

        #region Constructors
        public HodnotaPodskupin() { }

        public HodnotaPodskupin(Guid aPodskupinaID, Guid aVariantaID, Guid aVlastnostID, String aHodnota)
        {
            this.PodskupinaID = aPodskupinaID;
            this.VariantaID = aVariantaID;
            this.VlastnostID = aVlastnostID;
            this.Hodnota = aHodnota;
        }
        #endregion

        #region Functions
        public override String ToString()
        {
            // The first Append adds no line break, so the output is three lines each ending in a
            // newline: "Podskupina = a Varianta = b", " Vlastnost = c", " Hodnota = d"; a null
            // Hodnota prints as nothing.
            StringBuilder sb = new StringBuilder("Podskupina = ");
            sb.Append(this.PodskupinaID.ToString());
            sb.AppendLine(" Varianta = " + this.VariantaID.ToString());
            sb.AppendLine(" Vlastnost = " + this.VlastnostID.ToString());
            sb.AppendLine(" Hodnota = " + this.Hodnota);
            return sb.ToString();
        }
        #endregion
    }
}
