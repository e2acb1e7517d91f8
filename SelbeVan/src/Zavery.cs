/*
 * Declares the UOpravneni enum, the Zavery entity and the ZpusobKopirovani enum.
 */
using System;

namespace SelbeVan
{
    public enum UOpravneni
    {
        /// <summary>
        /// Values start at 1, so a default UOpravneni of 0 matches none of the named members.
        /// </summary>
        Administrator = 1, Technik = 2, Uzivatel1 = 3, Uzivatel2 = 4
    }

    public partial class Zavery
    {
        public System.Guid ZaveryID { get; set; }
        public System.Guid Skupina { get; set; }
        public System.Guid Dil { get; set; }
        public System.Guid Podskupina { get; set; }
        /// <summary>
        /// Mnozstvi is an int here, while TDilyPoziceEx uses decimal.
        /// </summary>
        public int Mnozstvi { get; set; }
        public System.Guid Varianta { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual Skupiny Skupiny { get; set; }
        public virtual Dily Dily { get; set; }
    }
    
    
    public enum ZpusobKopirovani
    {
        /// <summary>
        /// Nekopirovat is explicitly 0, so it is the value of an uninitialized ZpusobKopirovani.
        /// </summary>
        Nekopirovat = 0, Kopirovat_Prepsat = 1, Sloucit = 2
    }
}
