/*
 * Value holder pairing a Vlastnost2PodskupinaSkupinyID, PodskupinaSkupinyID and VlastnostID with a
 * string Hodnota, set through properties or the four-argument constructor in that order, and
 * printable through ToString.
 */
using System;
using System.Text;

namespace SelbeVan
{
    public class HodnotaPodskupinySkupin
    {
        #region Properties
        public Guid Vlastnost2PodskupinaSkupinyID { get; set; }

        public Guid PodskupinaSkupinyID { get; set; }

        public Guid VlastnostID { get; set; }

        public String Hodnota { get; set; }
        #endregion

        #region Constructors
        public HodnotaPodskupinySkupin() { }

        public HodnotaPodskupinySkupin(Guid aVlastnost2PodskupinaSkupinyID, Guid aPodskupinaSkupinyID, Guid aVlastnostID, String aHodnota)
        {
            this.Vlastnost2PodskupinaSkupinyID = aVlastnost2PodskupinaSkupinyID;
            this.PodskupinaSkupinyID = aPodskupinaSkupinyID;
            this.VlastnostID = aVlastnostID;
            this.Hodnota = aHodnota;
        }
        #endregion

        #region Functions
        public override String ToString()
        {
            // The opening text and the second part both use the label PodskupinaSkupiny, the first
            // followed by Vlastnost2PodskupinaSkupinyID and the second by PodskupinaSkupinyID, on
            // one line because Append adds no break; the result has three lines, each ending in a
            // newline.
            StringBuilder sb = new StringBuilder("PodskupinaSkupiny = ");
            sb.Append(this.Vlastnost2PodskupinaSkupinyID.ToString());
            sb.AppendLine(" PodskupinaSkupiny = " + this.PodskupinaSkupinyID.ToString());
            sb.AppendLine(" Vlastnost = " + this.VlastnostID.ToString());
            sb.AppendLine(" Hodnota = " + this.Hodnota);
            return sb.ToString();
        }
        #endregion
    }
}
