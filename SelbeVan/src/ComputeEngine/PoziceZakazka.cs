/*
 * Guid pair identifying a queued or running CEngine request, as returned by
 * GetQueuedPoziceZakazka.
 */
using System;

namespace ComputeEngine
{
    public class PoziceZakazka
    {
        public Guid PoziceID { get; set; }
        public Guid ZakazkaID { get; set; }
    }
}
