/*
 * Supplies the fixed shape catalogue: every call builds a new List<Tvar> holding one fresh
 * instance of each of nine shape classes, so callers can change their instances independently.
 */
using System.Collections.Generic;

namespace SeldaNor.DataEng
{
    public class InternalDataEng
    {
        public static List<Tvar> GetTvaryList()
        {
            List<Tvar> list = new List<Tvar>();
            list.Add(new ObdelnikTvar());
            list.Add(new KosouhlyTvar());
            list.Add(new PravouhlyTrojuhelnikTvar());
            list.Add(new TrojuhelnikTvar());
            list.Add(new PetiuhelnikTvar());
            list.Add(new ObloukTvar());
            list.Add(new SegmentTvar());
            list.Add(new PulobloukTvar());
            list.Add(new ObdelnikRamTvar());

            return list;
        }

    }
}
