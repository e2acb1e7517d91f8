/*
 * One CEngine request: Pozice supplies the PoziceID to calculate, ZakazkaID the totals to reset.
 */
using System;
using SelbeVan;

namespace ComputeEngine
{
    public class DataParam
    {
        public PoziceZakazkyStore Pozice { get; set; }
        public Guid ZakazkaID { get; set; }
    }
}
