/*
 * Adds priced part lists to a position: each returned row has Cena replaced by Cena times
 * MnozstviVL, e.g. 12.50 × 4 = 50.00.
 */
using System.Collections.Generic;
using System.Linq;

namespace SeldaNor.ExportEng
{
	public class EDCeny : EDPozice
	{
		public EDCeny():base()
		{
		}
		public List<SeldaNor.ExportEng.DilyPoziceExportInfo> GetDilyCenovyList()
		{
			List<SeldaNor.ExportEng.DilyPoziceExportInfo> cenovyDily = this.Dily.ToList();
			// ToList copies only the list, so Cena also changes on the objects held in Dily, and a
			// second call multiplies again.
			cenovyDily.ForEach(item => item.Cena = item.Cena * item.MnozstviVL);

			return cenovyDily;
		}
		public List<SeldaNor.ExportEng.DilyPoziceExportInfo> GetDilyCenovyList(int aKridlo)
		{
			List<SeldaNor.ExportEng.DilyPoziceExportInfo> cenovyDily = this.Dily.Where(w => w.Kridlo == aKridlo).ToList();
			cenovyDily.ForEach(item => item.Cena = item.Cena * item.MnozstviVL);

			return cenovyDily;
		}
	}
}
