// Stand-in for the calculation server (WCF service ISeldaNorService), which can't be had.
// It answers the program's generated client SelbeVan.SeldaNorServiceReference.SeldaNorServiceClient
// over BasicHttpBinding (SoapCore) and computes with the data layer's own SelbeVanine code
// against the same database (connection string SeldaNorEntities in SeldaNorService.dll.config).
// Calc gets only the position's ID; it builds the position from the database as the program's
// ZakazkyWindow.PrepareCalcPozice does, with the same SelbeVanine and ExportEngine methods.
using System;
using System.Linq;
using SelbeVan;
using SelbeVan.SeldaNorServiceReference;
using SeldaNor.ExportEng;

namespace SeldaNorService
{
    public class SeldaNorService : ISeldaNorService
    {
        /// <summary>
        /// Spočítá díly pozice zakázky (SelbeVanine.Vypocet) a uloží je k pozici i s její cenou.
        /// Pozici sestaví jako ZakazkyWindow.PrepareCalcPozice: se změnami technika, s dornem a
        /// otvíráním každého křídla. Rozměry křídel (i se změnami technika) dá GetPoziceZakazkyStore,
        /// protože ExportEngine.GetRozmeryData bere tvary z WPF (SeldaNorDataEng).
        /// </summary>
        public void Calc(Guid PoziceID)
        {
            SelbeVanine en = new SelbeVanine();
            vw_PoziceZakazek p = en.GetVwPoziceZakazky(PoziceID);
            var zakazka = en.GetZakazka(p.Zakazka);
            var zakaznik = en.GetZakaznik(zakazka.Zakaznik);
            PoziceZakazkyStore pz = en.GetPoziceZakazkyStore(PoziceID, p.Zakazka);

            p = ExportEngine.GetPoziceDataTech(en, PoziceID, p);
            var hs = ExportEngine.GetHotovaSestavaTech(en, p.PoziceZakazkyID, en.GetHotovaSestava(p.HotovaSestava));
            pz.HotSestava = hs;
            pz.Zakaznik = zakaznik.ZakaznikID;
            pz.ProfilovySystem = zakazka.ProfilovySystem;
            pz.Oznaceni = p.Oznaceni;
            pz.Poznamka = p.Poznamka;
            pz.Dorn = p.Dorn;
            pz.Barva = p.Barva;
            pz.Mnozstvi = (decimal)p.Mnozstvi;
            pz.Zamykatelny = p.Zamykatelny;
            pz.Krytky = p.Krytky;
            pz.Klika = p.Klika;
            pz.TypSestavy = hs.TypSestavyID;
            pz.Otvirani = en.GetOtvirani(p.Otvirani);
            pz.SmerOtvirani = p.SmerOtvirani;
            var listDorny = en.GetPovoleneDorny(zakaznik.ZakaznikID);
            var dornyStoreList = en.GetPoziceZakazekDornyList(PoziceID);
            for (int i = 0; i < int.Parse(hs.PocetKridel); i++)
            {
                var DornID = (i < dornyStoreList.Count) ? dornyStoreList[i].Dorn : pz.Dorn;
                pz.Kridla[i].Dorn = listDorny.FirstOrDefault(f => f.DornID.Equals(DornID)).Hodnota;
                pz.Kridla[i].Otvirani = SelbeVanine.GetOtvirani(pz.Otvirani, hs.Zalamovani, (short)(i + 1));
            }
            pz.VlastnostiHotovychSestav = en.GetDataPropHotoveSestavy(hs.HSestavaID).Select(hhs => new HodnotaHotovychSestav(hhs.Vlastnosti2HotoveSestavyID, hhs.HotovaSestava, hhs.VlastnostID, hhs.Hodnota)).ToList();
            en.Vypocet(pz);
        }

        /// <summary>
        /// Díly všech pozic zakázky s množstvím a cenou, jak je sečte SelbeVanine.GetDilyZakazkyList.
        /// </summary>
        public TDilyPoziceEx[] AddZakazka(Guid zakazkaID)
        {
            SelbeVanine ke = new SelbeVanine();
            return ke.GetDilyZakazkyList(zakazkaID).Select(s => new TDilyPoziceEx()
            {
                DilPoziceID = s.DilPoziceID,
                PoziceZakazky = s.PoziceZakazky,
                Dil = s.Dil,
                Oznaceni = s.Oznaceni,
                Nazev = s.Nazev,
                Mnozstvi = s.Mnozstvi,
                Cena = s.Cena,
                CisloSkupiny = s.CisloSkupiny,
                CisloPodskupiny = s.CisloPodskupiny
            }).ToArray();
        }
    }
}
