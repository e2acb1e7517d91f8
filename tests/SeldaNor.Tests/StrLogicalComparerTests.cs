using System.Linq;
using WpfExtensions.Comparers;
using Xunit;

namespace SeldaNor.Tests
{
    public class StrLogicalComparerTests
    {
        // Klíče variant a podskupin se v seznamech řadí OrderBy(o => o.Klic, new StrLogicalComparer()).
        [Fact]
        public void KeysSortWithNumbersByValue()
        {
            string[] klice = { "K10", "k2", "K1a", "K02b", "A100", "K", "K1" };
            var serazeno = klice.OrderBy(k => k, new StrLogicalComparer()).ToArray();
            Assert.Equal(new[] { "A100", "K", "K1", "K1a", "k2", "K02b", "K10" }, serazeno);
        }
    }
}
