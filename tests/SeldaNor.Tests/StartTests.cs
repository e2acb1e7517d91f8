/*
 * Checks how UserManager turns the logged user's Opravneni level into its admin, tech-admin and
 * non-basic flags and its display name, moving one instance through several levels and then no
 * user.
 */
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // The start: after LoginWindow, MainWindow hands the user to UserManager, whose rights open the
    // admin menu (Nativní vlastnosti) and the tech menu (Uživatelé).
    [Collection("db")]
    public class StartTests
    {
        [Fact]
        public void Logged_user_rights_open_the_menus_by_level()
        {
            // Logs in with the shipped admin/admin account, so the database must hold it.
            var userMng = new UserManager { LoggedUser = new SelbeVanine().GetUzivatel("admin", "admin") };
            Assert.True(userMng.IsLoggedUserAdmin);
            Assert.True(userMng.IsLoggedUserTechAdmin);

            userMng.LoggedUser = new Uzivatele { Opravneni = (int)UOpravneni.Technik };
            Assert.False(userMng.IsLoggedUserAdmin);
            Assert.True(userMng.IsLoggedUserTechAdmin);

            userMng.LoggedUser = new Uzivatele { Opravneni = (int)UOpravneni.Uzivatel1, Jmeno = "Jan", Prijmeni = "Novák" };
            Assert.False(userMng.IsLoggedUserTechAdmin);
            Assert.True(userMng.IsLoggedUserNonBasic);
            Assert.Equal("Jan Novák", userMng.UserName);
            // The flag follows a change made on the same user object, with no new assignment.
            userMng.LoggedUser.Opravneni = (int)UOpravneni.Uzivatel2;
            Assert.False(userMng.IsLoggedUserNonBasic);

            // With no logged user the flag reads false instead of throwing.
            userMng.LoggedUser = null;
            Assert.False(userMng.IsLoggedUserAdmin);
        }
    }
}
