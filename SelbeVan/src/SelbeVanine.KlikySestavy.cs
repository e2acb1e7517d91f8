/*
 * Reads handle-variant assignments for the groups linked to an assembly, through a
 * SeldaNorEntities context. GetKlikySestavy returns all such assignments with variant and customer
 * details, while GetKlikySestavyDefault picks one variant Guid. Each method opens and disposes its
 * own context, so no state is shared between calls and they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        #region VariantaKliky

        public List<VariantaKlikySkupina> GetKlikySestavy(Guid SestavaID)
        {

            List<VariantaKlikySkupina> listVartaKlikySkupina = new List<VariantaKlikySkupina>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Groups come from Skupiny2Sestavy rows for SestavaID. GroupJoin followed by
                // DefaultIfEmpty acts as a left join, so assignments with no matching customer are
                // kept with a null customer name and key. The int? cast lets that key be null.
                listVartaKlikySkupina = entity.VariantyKliky2Skupiny.Where(w => entity.Skupiny2Sestavy.Where(w1 => w1.Sestava.Equals(SestavaID)).Select(s => s.Skupina).Contains(w.Skupina))
                     .GroupJoin(entity.Zakaznici,
                                s => s.Zakaznik,
                                zx => zx.ZakaznikID,
                                (s, zx) => new { Klika = s, zak = zx })
                     .SelectMany(xy => xy.zak.DefaultIfEmpty(), (x, y) => new { Klika = x.Klika, Zakaznik = y })
                     .Select(s => new VariantaKlikySkupina
                     {
                         VariantaKliky2SkupinyID = s.Klika.VariantyKliky2SkupinyID,
                         VariantaKlikyID = s.Klika.VariantaKliky,
                         SkupinaID = s.Klika.Skupina,
                         Default = s.Klika.Vychozi,
                         ZakaznikID = s.Klika.Zakaznik,
                         VariantaKlikyNazev = s.Klika.Varianty2Kliky.Varianty.Nazev,
                         VariantaKlikyKlic = s.Klika.Varianty2Kliky.Varianty.Klic,
                         ZakaznikNazev = s.Zakaznik.Nazev,
                         ZakaznikKlic = (int?)s.Zakaznik.CisloOdberatele
                     }).OrderBy(o => o.VariantaKlikyKlic).ToList();

                // Duplicates, as judged by VariantaKlikySkupinaComparer, are removed in memory
                // after the sort.
                listVartaKlikySkupina = listVartaKlikySkupina.Distinct(new VariantaKlikySkupinaComparer()).ToList();
            }

            return listVartaKlikySkupina;
        }

        public Guid GetKlikySestavyDefault(Guid SestavaID, Guid ZakaznikID)
        {
            // Guid.Empty is returned when neither lookup finds a row.
            Guid VariantaKlikyDefault = Guid.Empty;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {

                // The customer-specific row wins. FirstOrDefault has no ordering here, so if
                // several rows match, the query does not fix which one is returned.
                VariantyKliky2Skupiny result = (from k in entity.VariantyKliky2Skupiny
                                                where (from sk in entity.Skupiny2Sestavy where sk.Sestava.Equals(SestavaID) select sk.Skupina).Contains(k.Skupina) && k.Zakaznik.Equals(ZakaznikID)
                                                select k).FirstOrDefault();

                if (result == null)
                {
                    // This fallback runs only when no row exists for the customer. It takes a row
                    // flagged Vychozi in the same groups.
                    result = (from k in entity.VariantyKliky2Skupiny
                              where (from sk in entity.Skupiny2Sestavy where sk.Sestava.Equals(SestavaID) select sk.Skupina).Contains(k.Skupina) && k.Vychozi == true
                              select k).FirstOrDefault();
                }

                if (result != null)
                {
                    VariantaKlikyDefault = result.VariantaKliky;
                }

            }

            return VariantaKlikyDefault;
        }

        #endregion
    }
}
