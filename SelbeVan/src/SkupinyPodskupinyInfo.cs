/*
 * Carries five display strings with no keys or links; the constructor makes each one empty so that
 * none starts out null.
 */
namespace SelbeVan
{
    public class SkupinyPodskupinyInfo
    {
        public string SKlic { get; set; }
        public string SNazev { get; set; }
        public string PKlic { get; set; }
        public string PNazev { get; set; }
        public string PPoznamka { get; set; }

        public SkupinyPodskupinyInfo() {
            SKlic = SNazev = PKlic = PNazev = PPoznamka = string.Empty;
        }
    }
}
