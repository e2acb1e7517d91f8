using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using Xunit;

namespace SeldaNor.Tests
{
    // Nastavení (SettingsWindow): the text box shows the store part of the SeldaNorEntities string,
    // and the string saved back from the connection dialog is built again from it.
    public class SettingsTests
    {
        [Fact]
        public void Connection_string_shown_and_saved_back_is_the_configured_one()
        {
            string configured = ConfigurationManager.ConnectionStrings["SeldaNorEntities"].ConnectionString;
            string shown = ConnectionStringBuilder.GetPureConnectionString(configured);
            Assert.Equal(new EntityConnectionStringBuilder(configured).ProviderConnectionString, shown);

            var saved = new EntityConnectionStringBuilder(ConnectionStringBuilder.GetSqlConnectionString(shown, "SeldaNorModel"));
            var expected = new EntityConnectionStringBuilder(configured);
            Assert.Equal(expected.Provider, saved.Provider);
            Assert.Equal(expected.Metadata, saved.Metadata);
            Assert.Equal(shown, saved.ProviderConnectionString, ignoreCase: true);

            Assert.Equal("data source=x.db", ConnectionStringBuilder.GetPureConnectionString("data source=x.db"));
        }
    }
}
