/*
 * Extends the rectangle with a third entered value, Šířka v rámu, and moves the perimeter to index
 * 3. DrawSimpleImage and DrawDimImage are inherited unchanged from ObdelnikTvar, so labels and
 * edge segments cover only the first two entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SeldaNor.DataEng
{
    public class ObdelnikRamTvar : ObdelnikTvar
    {
        public ObdelnikRamTvar()
            : base()
        {
            // The base constructor has already set the three-entry rectangle list, ID and name;
            // all of them are replaced here.
            Rozmery = new List<Rozmer>();
            Rozmery.Add(new Rozmer("Rozměr 1", true, false));
            Rozmery.Add(new Rozmer("Rozměr 2", true, false));
            Rozmery.Add(new Rozmer("Šířka v rámu", true, false));
            Rozmery.Add(new Rozmer("Obvod", false, true));
            pocetRozmeru = Rozmery.Count;
            pocetZadavanychRozmeru = 3;
            ID = new Guid("5c57a540-788f-4cfc-a2b9-5a39872a51e6"); //nove vygenerovane
            Nazev = "Obdélník s rámem";
        }

        /// <summary>
        /// Spočítá zbývající neznámé hodnoty(úhly, obvod atd.) z daných rozměrů.
        /// </summary>
        public override void CountRozmery()
        {
            try
            {
                // Rozmery[2] does not enter the perimeter: 110 and 150 give 520 whatever its
                // value.
                Rozmery[3].Hodnota = (Rozmery[0].Hodnota + Rozmery[1].Hodnota) * 2;
            }
            catch (Exception)
            {
                Rozmery[3].Hodnota = Double.NaN;

            }
        }

        public override object DeepCopy()
        {
            // Creating the clone runs both constructors. ID and Nazev are then copied, and Rozmery
            // is rebuilt from new Rozmer objects.
            var other = new ObdelnikRamTvar ()
            {
                ID = new System.Guid(this.ID.ToByteArray()),
                Nazev = String.Copy(this.Nazev)
            };

            Rozmer[] arr = new Rozmer[this.Rozmery.Count];
            this.Rozmery.CopyTo(arr);
            other.Rozmery = arr.Select(r => new Rozmer(r.Nazev, r.Hodnota, r.Zadany, r.Vypocitany) { Alias = r.Alias }).ToList();

            return other;
        }

        public override double GetObvod()
        {
            return Rozmery[3].Hodnota;
        }
    }
}
