/*
 * Assigns customers to users: a user list beside a checkable customer list whose selection is a
 * comma-separated string of customer IDs. Picking a user loads that user's assignments into the
 * check list. Save parses the string back into GUIDs and replaces the user's assignments, unless
 * the user's permission level allows only one customer and more are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;
using System.Text;

namespace SeldaNor
{

	public partial class PrirazeniUzivateluWindow : Window
	{
		/// <summary>
		/// Must be set before the window loads; Window_Loaded copies it to the Save button's
		/// IsEnabled.
		/// </summary>
		public bool AllowEdit { get; set; }

		public PrirazeniUzivateluWindow()
		{
			this.InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			btSave.IsEnabled = AllowEdit;
			LoadData();
		}

		private void LoadData()
		{
			SelbeVanine engine = new SelbeVanine();
			lblUsers.ItemsSource = engine.GetUzivateleList();
			// A customer without CisloOdberatele is listed by name alone (-1).
			List<Customer> lstCustomers = engine.GetZakazniciList().Select(s => new Customer(s.Nazev, s.CisloOdberatele ?? -1, s.ZakaznikID)).ToList<Customer>();
			clbZakaznici.ItemsSource = lstCustomers;
			// Selecting the first user raises lblUsers_SelectionChanged, which checks that user's
			// customers.
			lblUsers.SelectedIndex = 0;
			clbZakaznici.Delimiter = ",";
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}


		public class User
		{
			public User() { }
			public User(string Prijmeni, string Jmeno, Guid anID)
			{
				Name = String.Format("{0} {1}", Prijmeni, Jmeno);
				ID = anID;
			}

			public string Name { get; set; }
			public Guid ID { get; set; }
		}



		public class Customer
		{
			public Customer() { }
			public Customer(string aName, int aCustomNumber,  Guid anID)
			{
				// Example: ("Bolt", 42) gives "Bolt [42]", while ("Bolt", -1) gives just "Bolt".
				Name = String.Format("{0}{1}", aName, aCustomNumber > -1 ? String.Format(" [{0}]", aCustomNumber) : String.Empty);
				ID = anID;
			}

			public string Name { get; set; }
			public Guid ID { get; set; }
		}

		private void lblUsers_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			List<Uzivatele2Zakaznici> lstUZ = new SelbeVanine().GetUzivatele2Zakaznici((Guid)lblUsers.SelectedValue);

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < lstUZ.Count; i++)
			{
				// Each value's ToString must be readable by new Guid, because btSave_Click splits
				// this same string on commas and parses every part; two assignments give
				// "id1,id2".
				sb.Append(lstUZ[i].Zakaznik.ToString());
				if (i < lstUZ.Count - 1)
					sb.Append(",");
			}

			clbZakaznici.SelectedValue = sb.ToString();
		}

		private void btSave_Click(object sender, RoutedEventArgs e)
		{
			bool OK2Save = true;
			WPFUtils.HourGlass hg = new WPFUtils.HourGlass();
			hg.Show(true);

			Guid gdUzivatel = (Guid)lblUsers.SelectedValue;
			// RemoveEmptyEntries turns an empty selection into an empty list, so saving with
			// nothing checked passes zero customers.
			List<Guid> lstZakaznici = clbZakaznici.SelectedValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => new Guid(s)).ToList<Guid>();

			SelbeVanine engine = new SelbeVanine();
			// Users above Technik may have at most one customer; a larger selection is refused
			// and nothing is saved.
			if (engine.GetUzivatelOpravneni(gdUzivatel) > UOpravneni.Technik && lstZakaznici.Count > 1)
			{
				MessageBox.Show("Uživatel může být přiřazen pouze jednomu Zákazníkovi. Data nebudou uložena.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
				OK2Save = false;
			}


			if(OK2Save)
				engine.UpdateUzivatele2Zakaznici(gdUzivatel, lstZakaznici);

			hg.Show(false);
		}
	}
}
