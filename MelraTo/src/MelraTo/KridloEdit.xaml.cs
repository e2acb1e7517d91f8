/*
 * Edits the dimensions of one shape in a WPF user control whose data context is a view model. Data
 * assigned to the control is deep-copied into the view model, so edits stay local until a caller
 * reads Data back. Focusing a dimension box redraws the shape image with that dimension singled
 * out. Leaving a box parses its text, lets the view model validate the value and then recomputes
 * the derived dimensions, which are copied into the bound values and announced by property name.
 * ReloadData builds the rows from the shape's dimension list, and CheckAndStoreData validates the
 * boxes that the shape type uses.
 */
namespace MelraTo
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using SeldaNor;
	using SeldaNor.DataEng;
	using MelraTo.ViewModels;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Interaction logic for KridloEdit.xaml
	/// </summary>
	public partial class KridloEdit : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Backing value for Dorn, whose setter also writes it into the lDorn label.
		/// </summary>
		private int _dorn;
		/// <summary>
		/// Created in the constructor and set as DataContext, so members below may dereference it,
		/// though its Data may still be null.
		/// </summary>
		private KridloEditViewModel viewModel = null;
		public KridloEditData Data
		{
			get
			{
				return viewModel.Data;
			}

			set
			{
				// The deep copy keeps later edits from touching the caller's object; a null value
				// stays null, and the recompute below then does nothing because it checks Data
				// first.
				viewModel.Data = value?.DeepCopy();
				DisplayVypocteneRozmery(false);
			}
		}
		public int Dorn
		{
			get { return _dorn; }

			set
			{
				_dorn = value;
				lDorn.Content = "" + _dorn.ToString();
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string Nazev { get; set; }
		public bool RozmeryCheck { get; set; }
		/// <summary>
		/// Number of dimension rows that ReloadData walks in spAliases; rows beyond the shape's
		/// dimension count are collapsed.
		/// </summary>
		public const int ROZMER_COUNT = 8;

		public KridloEdit()
		{
			InitializeComponent();

			viewModel = new KridloEditViewModel();
			this.DataContext = viewModel;
			RozmeryCheck = true;
		}

		private void AllRozmeryCheck()
		{
		}

		/// <summary>
		/// Redraws the shape image with one dimension singled out; CisloRozmeru is a zero-based
		/// index that must be below Rozmery.Count.
		/// </summary>
		private void HiLightRozmer(int CisloRozmeru)
		{

			// Zadany doubles as the highlight flag: every dimension becomes true and the focused
			// one false, and ReloadData's minimum clamp reads these flags afterwards.
			for (int i = 0; i < viewModel.Data.TvarKridla.Rozmery.Count; i++)
			{
				viewModel.Data.TvarKridla.Rozmery[i].Zadany = true;
			}
			viewModel.Data.TvarKridla.Rozmery[CisloRozmeru].Zadany = false;
			this.img.Source = viewModel.Data.TvarKridla.GetImage(true, false);
		}

		private void RaisePropertyChange(string propertyName)
		{
			// Copying the delegate to a local means a handler removed between the null test and
			// the call cannot cause a null invocation.
			var copy = PropertyChanged;
			if (copy != null)
			{
				copy(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void tbRozmer1_GotFocus(object sender, RoutedEventArgs e)
		{
			HiLightRozmer(0);
		}

		private void tbRozmer1_LostFocus(object sender, RoutedEventArgs e)
		{
			// The box is checked before the recompute, so derived values are computed after the
			// view model has seen the new entry.
			CheckZadavanyRozmer(tbRozmer1, 0);
			DisplayVypocteneRozmery();
		}

		private void tbRozmer2_GotFocus(object sender, RoutedEventArgs e)
		{
			HiLightRozmer(1);
		}

		private void tbRozmer2_LostFocus(object sender, RoutedEventArgs e)
		{
			CheckZadavanyRozmer(tbRozmer2, 1);
			DisplayVypocteneRozmery();
		}

		private void tbRozmer3_GotFocus(object sender, RoutedEventArgs e)
		{
			HiLightRozmer(2);
		}

		private void tbRozmer3_LostFocus(object sender, RoutedEventArgs e)
		{
			// Boxes 3 to 6 are checked and recomputed only while RozmeryCheck is set; the
			// constructor sets it to true.
			if (RozmeryCheck)
			{
				CheckZadavanyRozmer(tbRozmer3, 2);
				DisplayVypocteneRozmery();
			}
		}

		private void tbRozmer4_GotFocus(object sender, RoutedEventArgs e)
		{
			HiLightRozmer(3);
		}

		private void tbRozmer4_LostFocus(object sender, RoutedEventArgs e)
		{
			if (RozmeryCheck)
			{
				CheckZadavanyRozmer(tbRozmer4, 3);
				DisplayVypocteneRozmery();
			}
		}

		private void tbRozmer5_GotFocus(object sender, RoutedEventArgs e)
		{
			HiLightRozmer(4);
		}

		private void tbRozmer5_LostFocus(object sender, RoutedEventArgs e)
		{
			if (RozmeryCheck)
			{
				CheckZadavanyRozmer(tbRozmer5, 4);
				DisplayVypocteneRozmery();
			}
		}

		private void tbRozmer6_LostFocus(object sender, RoutedEventArgs e)
		{
			if (RozmeryCheck)
			{
				CheckZadavanyRozmer(tbRozmer6, 5);
				DisplayVypocteneRozmery();
			}
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Same sequence as ReloadAll, run when the control is loaded.
			ReloadData();
			if (RozmeryCheck)
			{
				AllRozmeryCheck();
			}
			DisplayVypocteneRozmery();
		}

		#region public methodot

		/// <summary>
		/// Copies each derived dimension, from index pocetZadavanychRozmeru up to pocetRozmeru,
		/// from the shape into Data.Rozmery, and raises the matching HodnotaR name so bindings
		/// refresh. Example: with 3 entered and 6 in total, indices 3, 4 and 5 raise HodnotaR4 to
		/// HodnotaR6; an index of 8 or more is copied but raises nothing.
		/// </summary>
		protected void FillVypocteneRozmery()
		{
			// Data itself must not be null here; DisplayVypocteneRozmery checks that before
			// calling.
			if (Data.TvarKridla != null)
			{
				for (int i = viewModel.Data.TvarKridla.pocetZadavanychRozmeru; i < viewModel.Data.TvarKridla.pocetRozmeru; i++)
				{
					{
						viewModel.Data.Rozmery[i].Hodnota = viewModel.Data.TvarKridla.Rozmery[i].Hodnota;
						switch (i)
						{
							case 0:
								viewModel.InvokePropertyChanged("HodnotaR1");
								break;
							case 1:
								viewModel.InvokePropertyChanged("HodnotaR2");
								break;
							case 2:
								viewModel.InvokePropertyChanged("HodnotaR3");
								break;
							case 3:
								viewModel.InvokePropertyChanged("HodnotaR4");
								break;
							case 4:
								viewModel.InvokePropertyChanged("HodnotaR5");
								break;
							case 5:
								viewModel.InvokePropertyChanged("HodnotaR6");
								break;
							case 6:
								viewModel.InvokePropertyChanged("HodnotaR7");
								break;
							case 7:
								viewModel.InvokePropertyChanged("HodnotaR8");
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Stores the value and raises PropertyChanged with the caller's member name only when
		/// object Equals finds a difference, and returns whether it changed. Example: setting the
		/// same int twice returns false the second time and raises nothing.
		/// </summary>
		protected bool SetProperty<T>(ref T prop, T value,
								  [CallerMemberName]
        string propertyName = null)
		{
			// preskoc, pokud se hodnota nezmenila...
			if (Equals(prop, value))
			{
				return false;
			}

			// nastav hodnotu
			prop = value;

			// vyvolej UI refresh
			RaisePropertyChange(propertyName);
			return true;
		}


		/// <summary>
		/// Passes an empty string to the data's Show method and does nothing while Data is null.
		/// </summary>
		public void DebugData()
		{
			viewModel.Data?.Show("");
		}

		/// <summary>
		/// The order matters: the shape recomputes its dimensions, the view model checks them, and
		/// only then are they copied into the bound values.
		/// </summary>
		public void DisplayVypocteneRozmery(bool check = true)
		{
			if (Data != null)
			{
				viewModel.Data.TvarKridla?.CountRozmery();
				viewModel.CheckVypocteneRozmery();
				FillVypocteneRozmery();
			}
		}

		/// <summary>
		/// Validates the boxes that the current shape type uses, which is 3, 5, 6, 7 or 8 of them
		/// depending on the type. The &amp;= operator does not short-circuit, so every box is
		/// checked even after one fails. Null Data or an unlisted shape type returns true.
		/// </summary>
		public bool CheckAndStoreData(bool check = true)
		{

			bool ok = true;
			if (Data?.TvarKridla is ObdelnikRamTvar ||
				Data?.TvarKridla is ObdelnikTvar)
			{
				ok &= CheckZadavanyRozmer(tbRozmer1, 0, check);
				ok &= CheckZadavanyRozmer(tbRozmer2, 1, check);
				ok &= CheckZadavanyRozmer(tbRozmer3, 2, check);
			}
			else
			if (Data?.TvarKridla is PravouhlyTrojuhelnikTvar ||
				Data?.TvarKridla is KosouhlyTvar)

			{
				ok &= CheckZadavanyRozmer(tbRozmer1, 0, check);
				ok &= CheckZadavanyRozmer(tbRozmer2, 1, check);
				ok &= CheckZadavanyRozmer(tbRozmer3, 2, check);
				ok &= CheckZadavanyRozmer(tbRozmer4, 3, check);
				ok &= CheckZadavanyRozmer(tbRozmer5, 4, check);
				ok &= CheckZadavanyRozmer(tbRozmer6, 5, check);
			}
			else
			if (Data?.TvarKridla is TrojuhelnikTvar ||
				Data?.TvarKridla is ObloukTvar)
			{
				ok &= CheckZadavanyRozmer(tbRozmer1, 0, check);
				ok &= CheckZadavanyRozmer(tbRozmer2, 1, check);
				ok &= CheckZadavanyRozmer(tbRozmer3, 2, check);
				ok &= CheckZadavanyRozmer(tbRozmer4, 3, check);
				ok &= CheckZadavanyRozmer(tbRozmer5, 4, check);
				ok &= CheckZadavanyRozmer(tbRozmer6, 5, check);
				ok &= CheckZadavanyRozmer(tbRozmer7, 6, check);
			}
			else
			if (Data?.TvarKridla is PulobloukTvar)
			{
				ok &= CheckZadavanyRozmer(tbRozmer1, 0, check);
				ok &= CheckZadavanyRozmer(tbRozmer2, 1, check);
				ok &= CheckZadavanyRozmer(tbRozmer3, 2, check);
				ok &= CheckZadavanyRozmer(tbRozmer4, 3, check);
				ok &= CheckZadavanyRozmer(tbRozmer5, 4, check);
			}
			else
			if (Data?.TvarKridla is PetiuhelnikTvar ||
				Data?.TvarKridla is SegmentTvar)

			{
				ok &= CheckZadavanyRozmer(tbRozmer1, 0, check);
				ok &= CheckZadavanyRozmer(tbRozmer2, 1, check);
				ok &= CheckZadavanyRozmer(tbRozmer3, 2, check);
				ok &= CheckZadavanyRozmer(tbRozmer4, 3, check);
				ok &= CheckZadavanyRozmer(tbRozmer5, 4, check);
				ok &= CheckZadavanyRozmer(tbRozmer6, 5, check);
				ok &= CheckZadavanyRozmer(tbRozmer7, 6, check);
				ok &= CheckZadavanyRozmer(tbRozmer8, 7, check);
			}
			return ok;
		}

		/// <summary>
		/// For parsed text, returns the view model's verdict for the zero-based index, with check
		/// passed on unchanged.
		/// </summary>
		public bool CheckZadavanyRozmer(TextBox tb, int index, bool check = true)
		{
			bool ok = false;
			double hodnota = 0;

			// The dot is turned into the current culture's decimal separator, and written back into
			// the box, so a value typed with a dot can parse where the current culture uses a comma
			// as the decimal separator.
			// Text that does not parse returns false and never reaches the view model check.
			tb.Text = tb.Text.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			if (double.TryParse(tb.Text, out hodnota))
			{
				ok = viewModel.CheckZadavanyRozmer(hodnota, index, check);
			}

			return ok;
		}

		/// <summary>
		/// Nastaví patřičné kontrolní prvky podle TvarKridla
		/// </summary>
		public void ReloadAll()
        {
			ReloadData();
			if (RozmeryCheck)
			{
				AllRozmeryCheck();
			}
			DisplayVypocteneRozmery();
		}
		public void ReloadData()
		{
			lName.Content = Nazev;
			lDorn.Content = "" + Dorn.ToString();
			// The name and Dorn labels are refreshed even without data; everything below needs
			// Data and its shape.
			if (viewModel.Data != null)
			{
				this.img.Source = viewModel.Data.TvarKridla.GetImage(true, false);
				for (int i = 0; i < ROZMER_COUNT; i++)
				{
					// Row i is visible only when the shape has a dimension i; spAliases must hold
					// at least ROZMER_COUNT children.
					spAliases.Children[i].Visibility = (i < viewModel.Data.TvarKridla.Rozmery.Count) ? Visibility.Visible : Visibility.Collapsed;

					// Rows are matched by exact type name, so a row whose type is derived from
					// DockPanel would be skipped.
					if (i < viewModel.Data.TvarKridla.Rozmery.Count && spAliases.Children[i].GetType().Name == "DockPanel")
					{
						DockPanel dp = spAliases.Children[i] as DockPanel;
						for (int j = 0; j < dp.Children.Count; j++)
						{
							// Label - alias rozměru
							if (dp.Children[j].GetType().Name == "Label")
							{
								// When Alias is empty the label shows Nazev alone; otherwise it
								// shows Alias followed by the computed or entered suffix, chosen
								// by Vypocitany.
								if (((Label)dp.Children[j]).Name.StartsWith("lRozmer"))
								{
									((Label)dp.Children[j]).Content = string.IsNullOrEmpty(viewModel.Data.Rozmery[i].Alias) ? viewModel.Data.Rozmery[i].Nazev : viewModel.Data.Rozmery[i].Alias + (viewModel.Data.Rozmery[i].Vypocitany ? " (Počítaný)" : " (Zadávaný)");
									// An OrigHodnota above -1 marks a changed value with the main
									// window's appChangedValue brush and a tooltip giving the old
									// value.
									if (viewModel.Data.Rozmery[i].OrigHodnota > -1)
									{
										((Label)dp.Children[j]).Foreground = (Brush)System.Windows.Application.Current.MainWindow.FindResource("appChangedValue");
										((Label)dp.Children[j]).ToolTip = string.Format("Původní hodnota: {0}", viewModel.Data.Rozmery[i].OrigHodnota);
									}

								}
								else
								if (((Label)dp.Children[j]).Name.StartsWith("lMeze"))
								{
									((Label)dp.Children[j]).Content = viewModel.Data.Rozmery[i].Meze;
								}
							}

							// TextBox - hodnota
							if (dp.Children[j].GetType().Name == "TextBox")
							{
								// An entered dimension below its minimum is raised to MinHodnota
								// in the data before display; for example, Hodnota 5 with
								// MinHodnota 10 stores and shows 10. Computed dimensions then get
								// a read-only, unfocusable, transparent box.
								if (viewModel.Data.Rozmery[i].Zadany && viewModel.Data.Rozmery[i].Hodnota < viewModel.Data.Rozmery[i].MinHodnota)
                                {
									viewModel.Data.Rozmery[i].Hodnota = viewModel.Data.Rozmery[i].MinHodnota;
								}
								((TextBox)dp.Children[j]).Text = viewModel.Data.Rozmery[i].Hodnota.ToString();
								((TextBox)dp.Children[j]).IsReadOnly = viewModel.Data.Rozmery[i].Vypocitany;
								((TextBox)dp.Children[j]).Focusable = viewModel.Data.Rozmery[i].Vypocitany ? false : true;
								((TextBox)dp.Children[j]).Background = new SolidColorBrush(viewModel.Data.Rozmery[i].Vypocitany ? Colors.Transparent : Colors.White);
							}
						}
					}
				}
				// Focus goes to the first box once all rows are filled.
				tbRozmer1.Focus();
			}
		}

		/// <summary>
		/// Refreshes only the box values and leaves labels, visibility and read-only state as
		/// ReloadData set them. Unlike ReloadData, it clamps every dimension to MinHodnota, whether
		/// entered or not.
		/// </summary>
		public void ReloadDataRozmery()
		{
			lName.Content = Nazev;
			lDorn.Content = "" + Dorn.ToString();
			if (viewModel.Data != null)
			{
				for (int i = 0; i < ROZMER_COUNT; i++)
				{
					if (i < viewModel.Data.TvarKridla.Rozmery.Count && spAliases.Children[i].GetType().Name == "DockPanel")
					{
						DockPanel dp = spAliases.Children[i] as DockPanel;
						for (int j = 0; j < dp.Children.Count; j++)
						{
							// TextBox - hodnota
							if (dp.Children[j].GetType().Name == "TextBox")
							{
								if (viewModel.Data.Rozmery[i].Hodnota < viewModel.Data.Rozmery[i].MinHodnota)
								{
									viewModel.Data.Rozmery[i].Hodnota = viewModel.Data.Rozmery[i].MinHodnota;
								}
								((TextBox)dp.Children[j]).Text = viewModel.Data.Rozmery[i].Hodnota.ToString();
							}
						}
					}
					tbRozmer1.Focus();
				}
			}
		}
		#endregion

	}
}
