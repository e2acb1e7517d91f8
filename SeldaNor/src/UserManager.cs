namespace SeldaNor
{
    using SelbeVan;

    /// <summary>
    /// UserManager
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// Gets or sets the user that logged into the current system session.
        /// </summary>
        public Uzivatele LoggedUser { get; set; }

        /// <summary>
        /// Gets or sets the customer that with they are working as a user.
        /// </summary>
        public Zakaznici CurrentCustomer { get; set; }

        /// <summary>
        /// Gets a value indicating whether the currently logged in user is an admin.
        /// </summary>
        public bool IsLoggedUserAdmin
        {
            get
            {
                // With no user, the null-conditional yields null, and null == 1 is false, so no
                // user means not admin.
                return this.LoggedUser?.Opravneni == (int)UOpravneni.Administrator;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the currently logged in user is a tech.
        /// </summary>
        public bool IsLoggedUserTechAdmin
        {
            get
            {
                // Levels 1 and 2 count. LoggedUser must be set, or this throws a
                // NullReferenceException.
                return this.LoggedUser.Opravneni < (int)UOpravneni.Uzivatel1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the currently logged in user is a techup.
        /// </summary>
        public bool IsLoggedUserNonBasic
        {
            get
            {
                // Levels 1 to 3 count. LoggedUser must not be null.
                return this.LoggedUser.Opravneni < (int)UOpravneni.Uzivatel2;
            }
        }

        /// <summary>
        /// Gets the logged user name.
        /// </summary>
        public string UserName
        {
            get
            {
                return this.LoggedUser.Jmeno + " " + this.LoggedUser.Prijmeni;
            }
        }

        /// <summary>
        /// Gets the current customer name.
        /// </summary>
        public string CustomerName
        {
            get
            {
                // A missing number shows as a space, for example "Name [ ]". A value of 42 gives
                // "Name [42]".
                return this.CurrentCustomer.Nazev + " [" + (this.CurrentCustomer.CisloOdberatele.HasValue ? this.CurrentCustomer.CisloOdberatele.Value.ToString() : " ") + "]";
            }
        }

        /// <summary>
        /// Checks if the user is tech admin.
        /// </summary>
        /// <param name="User">Input user.</param>
        /// <returns>Returns whether the user has tech permission.</returns>
        public static bool IsUserTechAdmin(Uzivatele User)
        {
            // User must not be null.
            return User.Opravneni < (int)UOpravneni.Uzivatel1;
        }

        /// <summary>
        /// Checks if the user is an admin.
        /// </summary>
        /// <param name="User">Input user.</param>
        /// <returns>Returns whether the user has admin permission.</returns>
        public static bool IsUserAdmin(Uzivatele User)
        {
            // A null user returns false.
            return User?.Opravneni == (int)UOpravneni.Administrator;
        }
    }
}
