using System;

using SeldaNor.DataEng;

namespace MelraTo
{
    ///<summary>Rozšíření rozměru KERozmer o rozšíření KovoRTData.DataEng.Rozmer o meze MinHodnota a MaxHodnota</summary>
    public class KERozmer : Rozmer
    {
        ///<summary>Maximální hodnota rozměru</summary> 
        public Double MaxHodnota { get; set; }
        ///<summary>Textová reprezentace mezí hodnot rozměru</summary>
        public String Meze 
        { 
            get 
            { 
                // Uses the current culture for both bounds, so the decimal separator follows the
                // user's locale.
                return "< " + MinHodnota.ToString() + ", " + MaxHodnota.ToString() + " >"; 
            } 
        }
        ///<summary>Minimální hodnota rozměru</summary> 
        public Double MinHodnota { get; set; }
        ///<summary>Atribut slouží k reušení resetu hodnoty vrstvy po jejím dopočítání na hodnotu menší než OrigHodnota nebo 1/2 z ní</summary>
        public Double OrigHodnota { get; set; }

        ///<summary>Výchozí konstruktor</summary>
        public KERozmer(String aNazev, Boolean aZadany = true, Boolean aVypocitany = false) : base(aNazev, aZadany, aVypocitany) { OrigHodnota = -1.0; }
        ///<summary>Výchozí konstruktor</summary>
        public KERozmer() { OrigHodnota = -1.0; }
    }
}
