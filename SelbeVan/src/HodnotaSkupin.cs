/*
 * Holds a text Hodnota for one VlastnostID under a given SkupinaID and PodskupinaID.
 */
using System;
using System.Text;

namespace SelbeVan
{

	public class HodnotaSkupin
	{
		public Guid SkupinaID { get; set; }
		public Guid PodskupinaID { get; set; }
		public Guid VlastnostID { get; set; }
		public string Hodnota { get; set; }

		public HodnotaSkupin()
		{
		}

		public HodnotaSkupin(Guid aSkupinaID, Guid aPodskupinaID, Guid aVlastnostID, string aHodnota)
		{
			this.PodskupinaID = aPodskupinaID;
			this.SkupinaID = aSkupinaID;
			this.VlastnostID = aVlastnostID;
			this.Hodnota = aHodnota;
		}

		/// <summary>
		/// Skupina and Podskupina share the first line, then Vlastnost and Hodnota follow on their
		/// own lines, each line ending in a newline; a null Hodnota prints as empty.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder("Skupina = ");
            s.Append(this.SkupinaID.ToString());
			s.AppendLine(" Podskupina = " + this.PodskupinaID.ToString());
			s.AppendLine(" Vlastnost = " + this.VlastnostID.ToString());
			s.AppendLine(" Hodnota = " + this.Hodnota);

			return s.ToString();
		}
	}
}
