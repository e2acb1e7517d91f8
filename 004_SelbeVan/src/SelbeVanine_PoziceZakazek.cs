using System.Collections.Generic;
using System.Linq;
using System;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        /// <summary>
        /// Only the header data, the finished assembly and the opening type are filled in; the
        /// dimensions, the wing count and the technical sizes are read but never stored in the
        /// result.
        /// </summary>
        public PoziceZakazkyStore GetPoziceZakazkyStore(Guid poziceZakazkyID, Guid zakazkaID)
        {
            PoziceZakazkyStore retVal = new PoziceZakazkyStore();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // These helpers are called on this instance and are not given the local context.
                vw_PoziceZakazek pz = GetVwPoziceZakazky(poziceZakazkyID);
                Zakazky z = GetZakazka(zakazkaID);
                retVal.HotSestava = GetHotovaSestava(pz.HotovaSestava);
                retVal.Zakaznik = z.Zakaznik;
                retVal.ProfilovySystem = z.ProfilovySystem;
                retVal.Oznaceni = pz.Oznaceni; retVal.Poznamka = pz.Poznamka; retVal.Dorn = pz.Dorn; retVal.Barva = pz.Barva;
                retVal.Mnozstvi = pz.Mnozstvi; retVal.Zamykatelny = pz.Zamykatelny; retVal.Krytky = pz.Krytky; retVal.Klika = pz.Klika;
                // The assembly type is copied from the finished assembly loaded just above, so
                // that load has to happen first.
                retVal.TypSestavy = retVal.HotSestava.TypSestavyID;
                retVal.Otvirani = entity.Otvirani.Where(f => f.OtviraniID.Equals(pz.Otvirani)).FirstOrDefault();
                retVal.SmerOtvirani = pz.SmerOtvirani;

                // Dimensions are ordered by PoradiKridla, the wing order.
                List<RozmeryPoziceZakazek> rpzs = entity.RozmeryPoziceZakazek.Where(w => w.PoziceZakazky.Equals(poziceZakazkyID)).OrderBy(o => o.PoradiKridla).ToList();

                short k = 0;
                // If PocetKridel is missing or not a whole number that fits in a short, TryParse
                // leaves k at 0.
                short.TryParse(retVal.HotSestava.PocetKridel, out k);

                var t = GetPoziceZakazkyRozmeryTech(poziceZakazkyID);
            }
            return retVal;
        }


    }
}
