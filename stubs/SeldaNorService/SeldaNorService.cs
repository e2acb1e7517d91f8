// Stand-in for the calculation server (WCF service ISeldaNorService), which can't be had.
// It answers the program's generated client SelbeVan.SeldaNorServiceReference.SeldaNorServiceClient
// over BasicHttpBinding (SoapCore) and computes with the data layer's own SelbeVanine code
// against the same database (connection string SeldaNorEntities in SeldaNorService.dll.config).
using System;
using System.Linq;
using SelbeVan;
using SelbeVan.SeldaNorServiceReference;

namespace SeldaNorService
{
    public class SeldaNorService : ISeldaNorService
    {
        /// <summary>
        /// Spočítá díly pozice zakázky (SelbeVanine.Vypocet) a uloží je k pozici i s její cenou.
        /// </summary>
        public void Calc(Guid PoziceID)
        {
            SelbeVanine ke = new SelbeVanine();
            vw_PoziceZakazek pz = ke.GetVwPoziceZakazky(PoziceID);
            PoziceZakazkyStore pozice = ke.GetPoziceZakazkyStore(PoziceID, pz.Zakazka);
            ke.Vypocet(pozice);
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
