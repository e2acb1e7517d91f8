/*
 * Orders strings by integer value, so "7" precedes "10"; unparsable text counts as zero.
 */
using System.Collections.Generic;

namespace SeldaNor
{
  public class StringAsIntComparer : IComparer<string>
  {
    public int Compare(string x, string y)
    {
      int xi, yi;
      int.TryParse(x, out xi);
      int.TryParse(y, out yi);
      return xi - yi;
    }
  }
}
