/*
 * Builds a PoziceZakazkyStore for one PoziceZakazky record. Header fields come from the
 * vw_PoziceZakazek view and the parent Zakazky, and the HotovaSestava loaded for it supplies
 * TypSestavy. The per-Kridla sizes from RozmeryPoziceZakazek are merged with technical values from
 * GetPoziceZakazkyRozmeryTech, looked up by keys that GetVstupVal builds.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        /// <summary>
        /// The header data, the finished assembly, the opening type and each wing's dimensions
        /// (a technical size before the entered one) are filled in; the wing count is read but
        /// never stored in the result.
        /// </summary>
        public PoziceZakazkyStore GetPoziceZakazkyStore(Guid poziceZakazkyID, Guid zakazkaID)
        {
            PoziceZakazkyStore retVal = new PoziceZakazkyStore();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // pz and z come from helper methods rather than from entity; this method's own
                // context is used only for the Otvirani and RozmeryPoziceZakazek lookups.
                vw_PoziceZakazek pz = GetVwPoziceZakazky(poziceZakazkyID);
                Zakazky z = GetZakazka(zakazkaID);
                retVal.HotSestava = GetHotovaSestava(pz.HotovaSestava);
                retVal.Zakaznik = z.Zakaznik;
                retVal.ProfilovySystem = z.ProfilovySystem;
                retVal.Oznaceni = pz.Oznaceni; retVal.Poznamka = pz.Poznamka; retVal.Dorn = pz.Dorn; retVal.Barva = pz.Barva;
                retVal.Mnozstvi = pz.Mnozstvi; retVal.Zamykatelny = pz.Zamykatelny; retVal.Krytky = pz.Krytky; retVal.Klika = pz.Klika; retVal.KlikaID = pz.KlikaID;
                // Depends on HotSestava having been assigned above.
                retVal.TypSestavy = retVal.HotSestava.TypSestavyID;
                retVal.Otvirani = entity.Otvirani.Where(f => f.OtviraniID.Equals(pz.Otvirani)).FirstOrDefault();
                retVal.SmerOtvirani = pz.SmerOtvirani;

                // Ordering by PoradiKridla makes index i of rpzs line up with the i-th entry of
                // retVal.Kridla.
                List<RozmeryPoziceZakazek> rpzs = entity.RozmeryPoziceZakazek.Where(w => w.PoziceZakazky.Equals(poziceZakazkyID)).OrderBy(o => o.PoradiKridla).ToList();

                short k = 0;
                short.TryParse(retVal.HotSestava.PocetKridel, out k);

                var t = GetPoziceZakazkyRozmeryTech(poziceZakazkyID);
                // The loop stops at the shorter of rpzs and retVal.Kridla, so extra rows or extra
                // Kridla entries are left untouched.
                for (int i = 0; i < rpzs.Count && i < retVal.Kridla.Count; i++)
                {
                    // For slot v of wing i, a value found in t under GetVstupVal(i, v) wins;
                    // otherwise the stored decimal is cast to double and null becomes 0. For
                    // example, if t lacks the key and Rozmer3 is 1250.5m, kr.Rozmer3 becomes
                    // 1250.5.
                    Func<int, decimal?, double> r = (v, zadany) => t.TryGetValue(GetVstupVal(i, v), out double tech) ? tech : (double)(zadany ?? 0);
                    PoziceZakazkySkupina kr = retVal.Kridla[i];
                    kr.Rozmer1 = r(1, rpzs[i].Rozmer1); kr.Rozmer2 = r(2, rpzs[i].Rozmer2); kr.Rozmer3 = r(3, rpzs[i].Rozmer3); kr.Rozmer4 = r(4, rpzs[i].Rozmer4);
                    kr.Rozmer5 = r(5, rpzs[i].Rozmer5); kr.Rozmer6 = r(6, rpzs[i].Rozmer6); kr.Rozmer7 = r(7, rpzs[i].Rozmer7); kr.Rozmer8 = r(8, rpzs[i].Rozmer8);
                }
                retVal.PoziceID = poziceZakazkyID;
            }
            return retVal;
        }


    }
}
