/*
 * Event data for ComputingEnd, naming the PoziceID and ZakazkaID of the finished run.
 */
using System;

namespace ComputeEngine
{
public class ComputingEndEventArgs : EventArgs
  {
    public Guid PoziceID { get; set; }
    public Guid ZakazkaID { get; set; }
  }
}
