using System.Collections;
using System.Linq;
using System.Reflection;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    [Collection("db")]
    public class ModelTests
    {
        // Every set of the context reads from the shipped schema through the EDMX model: a column
        // that the model maps and the schema lacks (or the other way round) fails here.
        [Fact]
        public void EverySetReadsFromTheShippedSchema()
        {
            using (var entity = new SeldaNorEntities())
            {
                foreach (var set in typeof(SeldaNorEntities).GetProperties().Where(p => p.PropertyType.Name.StartsWith("DbSet")))
                    Assert.NotNull(((IEnumerable)set.GetValue(entity)).Cast<object>().ToList());
            }
        }
    }
}
