namespace SelbeVan
{
    /// <summary>
    /// Vlastnosti.Typ codes: 1 to 5 are the plain types (1 bool, 2 number, 3 list of values,
    /// 4 dimension, 5 customer), codes above 1000 the native lists of GetNativVlastnost.
    /// </summary>
    public enum PropertiesSet
    {
        VLASTNOST_BOOLEAN = 1,
        VLASTNOST_CISELNA_ROZMER = 4,
        VLASTNOST_ZAKAZNIK = 5,
        VLASTNOST_ENUM = 1001,
        VLASTNOST_CISELNA_OSA = 1003,
        VLASTNOST_MATERIAL = 1004,
        VLASTNOST_NALEHAVKYZATEPLOVACELISTY = 1006,
        VLASTNOST_OSA = 1008,
        VLASTNOST_CISELNA_VLEVO_VPRAVO = 1009,
        VLASTNOST_POLODRAZKY = 1010,
        VLASTNOST_VULE = 1012,
        VLASTNOST_PROFILOVYSYSTEM = 1014,
        VLASTNOST_ACCESS_MODE = 1015
    }

    public enum VTypS
    {
        Rozmer = PropertiesSet.VLASTNOST_CISELNA_ROZMER
    }
}

namespace SelbeVan.Tridy
{
    public static class Vlastnost
    {
        /// <summary>
        /// Vlastnosti.Typ codes as ProcessVarianta evaluates them; each native code names the
        /// table its check reads (GetNativVlastnost lists the same tables). UzivatelskaBarva has
        /// no code elsewhere, so it takes one that no other type uses.
        /// </summary>
        public enum TypVlastnosti
        {
            VycetHodnot = 3,
            Interval = 4,
            Zakaznik = 5,
            Barva = 1001,
            DurezKridel = 1003,
            ZpusobVyroby = 1004,
            Nalehavka1 = 1006,
            Nalehavka2 = 1008,
            ZplusobPritvrzeni = 1009,
            Polodrazky3 = 1010,
            VyztuhyNaRozmer = 1012,
            ProfilovySystem = 1014,
            Zamykatelnost = 1015,
            UzivatelskaBarva = 1016
        }
    }
}
