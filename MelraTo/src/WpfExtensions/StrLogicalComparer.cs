using System;
using System.Collections.Generic;

namespace WpfExtensions.Comparers
{
    /// <summary>
    /// Přirozené řazení textů: úseky číslic se porovnávají jako čísla ("K2" před "K10"),
    /// ostatní znaky podle aktuální kultury bez ohledu na velikost písmen.
    /// </summary>
    public class StrLogicalComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                int c;
                if (IsDigit(x[i]) && IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && IsDigit(x[i])) i++;
                    while (j < y.Length && IsDigit(y[j])) j++;
                    // Bez úvodních nul rozhoduje nejdřív počet číslic, pak číslice samy.
                    string a = x.Substring(si, i - si).TrimStart('0');
                    string b = y.Substring(sj, j - sj).TrimStart('0');
                    c = a.Length != b.Length ? a.Length.CompareTo(b.Length) : String.CompareOrdinal(a, b);
                }
                else
                {
                    c = String.Compare(x, i, y, j, 1, StringComparison.CurrentCultureIgnoreCase);
                    i++;
                    j++;
                }
                if (c != 0)
                    return c;
            }
            return (x.Length - i).CompareTo(y.Length - j);
        }

        private static bool IsDigit(char c)
        {
            return c >= '0' && c <= '9';
        }
    }
}
