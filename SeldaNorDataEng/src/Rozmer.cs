using System;

namespace SeldaNor.DataEng
{
    /// <summary>
    /// A single dimension of a shape: its name, optional alias, value and whether it is entered or
    /// computed.
    /// </summary>
    public class Rozmer
    {
        /// <summary>
        /// Konstruktor. Vytvoří rozměr s výchozím nastavením a zadanými parametry
        /// </summary>
        public Rozmer(string aNazev, bool aZadany = true, bool aVypocitany = false)
        {
            // Defaults describe an entered dimension. Computed ones pass aZadany false and
            // aVypocitany true.
            Zadany = aZadany;
            Vypocitany = aVypocitany;
            Nazev = aNazev;
            Alias = string.Empty;
            Hodnota = 0.0;
        }

        /// <summary>
        /// Konstruktor. Vytvoří rozměr s výchozím nastavením, zadanými parametry a hodnotou rozměru
        /// </summary>
        public Rozmer(string aNazev, double aHodnota, bool aZadany = true, bool aVypocitany = false)
        {
            Zadany = aZadany;
            Vypocitany = aVypocitany;
            Nazev = aNazev;
            Alias = string.Empty;
            Hodnota = aHodnota;
        }
        /// <summary>
        /// Neither entered nor computed. This is the form InitRozmery fills lists with.
        /// </summary>
        public Rozmer()
        {
            Vypocitany = false;
            Zadany = false;
            Nazev = string.Empty;
            Alias = string.Empty;
            Hodnota = 0.0; 
        }

        /// <summary>
        /// Název hodnoty, např. Rozměr 1 nebo Mezera
        /// </summary>
        public string Nazev { get; set; }

        /// <summary>
        /// Alternativní název, který je možné zobrazit na nákresu tvaru nebo použít jako proměnnou pro výpočet naformátovaný String.Format("[{0}]", aAlias)
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// True ... pokud byla hodnota zadána, False ... pokud byla hodnota vypočtena
        /// GUI: pro zadané rozměry je vytvořeno textové pole, pro vypočtené zobrazen jejich název a jejich hodnota pod ním
        /// </summary>
        public bool Zadany { get; set; }

        /// <summary>
        /// True ... pokud byla hodnota vypočtena, False ... pokud byla hodnota zadána
        /// GUI: (FALSE ^ TRUE) true ... povolen zápis, false ... pouze čtení (zadaný rozměr není možné zapsat)
        /// </summary>
        public bool Vypocitany { get; set; }

        /// <summary>
        /// Hodnota rozměru
        /// </summary>
        public double Hodnota { get; set; }
    }
}
