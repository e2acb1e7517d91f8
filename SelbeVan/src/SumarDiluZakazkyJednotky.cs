/*
 * Extends SumarDiluZakazky with a Jednotka text; the copy constructor takes the eight base values
 * from an existing summary and sets Jednotka to empty, as the parameterless constructor does.
 */
namespace SelbeVan
{
    public class SumarDiluZakazkyJednotky : SumarDiluZakazky
    {
        public string Jednotka { get; set; }

        public SumarDiluZakazkyJednotky()
        {
            this.Jednotka = string.Empty;
        }

        public SumarDiluZakazkyJednotky(SumarDiluZakazky sdz)
        {
            this.DilZakazkyID = sdz.DilZakazkyID;
            this.Zakazka = sdz.Zakazka;
            this.Dil = sdz.Dil;
            this.Oznaceni = sdz.Oznaceni;
            this.Nazev = sdz.Nazev;
            this.Mnozstvi = sdz.Mnozstvi;
            this.Cena = sdz.Cena;
            this.CenaCelkem = sdz.CenaCelkem;

            Zakazky Zakazky = sdz.Zakazky;
            Dily Dily = sdz.Dily;

            this.Jednotka = string.Empty;
        }
    }
}
