/*
 * Binds eight dimension values of a KridloEditData: each HodnotaRn property reads and writes the
 * Hodnota of entry n-1 in Data.Rozmery, and each WrongRozmerNValue flag marks that dimension as
 * outside its MinHodnota..MaxHodnota range. Entered dimensions are validated by
 * CheckZadavanyRozmer, which writes the value into both Data.Rozmery and Data.TvarKridla.Rozmery.
 * Computed dimensions are checked by CheckVypocteneRozmery against the same limits. Both pass
 * their result to SetWrongRozmerValue, which turns it into the matching flag. Data must be
 * assigned before any setter or check runs, because those use it without a null test.
 */
using SelbeVan;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelraTo.ViewModels
{
    public class KridloEditViewModel : INotifyPropertyChanged
    {
        #region Private Property
        /// <summary>
        /// Set only through Data, which always stores a newly constructed KridloEditData rather
        /// than the reference the caller assigned.
        /// </summary>
        protected KridloEditData _Data;
        private int _dorn;
        /// <summary>
        /// Each flag is true when dimension N (index N-1) failed its range check; false means it
        /// passed or has not been checked yet.
        /// </summary>
        private bool _WrongRozmer1Value;
        private bool _WrongRozmer2Value;
        private bool _WrongRozmer3Value;
        private bool _WrongRozmer4Value;
        private bool _WrongRozmer5Value;
        private bool _WrongRozmer6Value;
        private bool _WrongRozmer7Value;
        private bool _WrongRozmer8Value;
        private double _HodnotaR1;
        #endregion /Private Property

        public event PropertyChangedEventHandler PropertyChanged;

        #region Public Property
        public bool WrongRozmer1Value
        {
            get { return _WrongRozmer1Value; }
            set { SetProperty(ref _WrongRozmer1Value, value); }
        }

        public bool WrongRozmer2Value
        {
            get { return _WrongRozmer2Value; }
            set { SetProperty(ref _WrongRozmer2Value, value); }
        }

        public bool WrongRozmer3Value
        {
            get { return _WrongRozmer3Value; }
            set { SetProperty(ref _WrongRozmer3Value, value); }
        }

        public bool WrongRozmer4Value
        {
            get { return _WrongRozmer4Value; }
            set { SetProperty(ref _WrongRozmer4Value, value); }
        }

        public bool WrongRozmer5Value
        {
            get { return _WrongRozmer5Value; }
            set { SetProperty(ref _WrongRozmer5Value, value); }
        }

        public bool WrongRozmer6Value
        {
            get { return _WrongRozmer6Value; }
            set { SetProperty(ref _WrongRozmer6Value, value); }
        }

        public bool WrongRozmer7Value
        {
            get { return _WrongRozmer7Value; }
            set { SetProperty(ref _WrongRozmer7Value, value); }
        }

        public bool WrongRozmer8Value
        {
            get { return _WrongRozmer8Value; }
            set { SetProperty(ref _WrongRozmer8Value, value); }
        }

        public KridloEditData Data
        {
            get { return _Data; }
            // Replacing Data raises no PropertyChanged for Data or any HodnotaRn, so bound views
            // keep old values until InvokePropertyChanged is called.
            set
            {
                _Data = new KridloEditData(value);
            }
        }

        public double HodnotaR1
        {
            // Yields 0 when Data is null; Rozmery itself must be non-null and, for HodnotaR8 to
            // work, hold at least eight entries.
            get { return Data?.Rozmery[0].Hodnota ?? 0;  }
            set
            {
                // Exact double comparison, so any difference raises PropertyChanged; this setter
                // does not touch TvarKridla.Rozmery or the WrongRozmer flag, so it performs no
                // range validation.
                if (Data.Rozmery[0].Hodnota != value)
                {
                    Data.Rozmery[0].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR1)));
                }
            }
        }
        public double HodnotaR2
        {
            get { return Data?.Rozmery[1].Hodnota ?? 0; }
            set
            {
                if (Data.Rozmery[1].Hodnota != value)
                {
                    Data.Rozmery[1].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR2)));
                }
            }
        }
        public double HodnotaR3
        {
            get { return Data?.Rozmery[2].Hodnota ?? 0; }
            set
            {
                if (Data.Rozmery[2].Hodnota != value)
                {
                    Data.Rozmery[2].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR3)));
                }
            }
        }
        public double HodnotaR4
        {
            get { return Data?.Rozmery[3].Hodnota ?? 0; }
            set
            {
                if (Data.Rozmery[3].Hodnota != value)
                {
                    Data.Rozmery[3].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR4)));
                }
            }
        }

        public double HodnotaR5
        {
            get { return Data?.Rozmery[4].Hodnota ?? 0; }
            set
            {
                if (Data.Rozmery[4].Hodnota != value)
                {
                    Data.Rozmery[4].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR5)));
                }
            }
        }
        public double HodnotaR6
        {
            get { return Data?.Rozmery[5].Hodnota ?? 0; }
            set
            {
                if (Data.Rozmery[5].Hodnota != value)
                {
                    Data.Rozmery[5].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR6)));
                }
            }
        }
        public double HodnotaR7
        {
            get { return Data?.Rozmery[6].Hodnota ?? 0; }
            set
            {
                if (Data.Rozmery[6].Hodnota != value)
                {
                    Data.Rozmery[6].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR7)));
                }
            }
        }
        public double HodnotaR8
        {
            get { return Data?.Rozmery[7].Hodnota ?? 0; }
            set
            {
                if (Data.Rozmery[7].Hodnota != value)
                {
                    Data.Rozmery[7].Hodnota = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HodnotaR8)));
                }
            }
        }
        #endregion /Public Property

        #region Support methods

        /// <summary>
        /// object.Equals decides the change, so a flag raises PropertyChanged only on a real
        /// true/false flip; CallerMemberName supplies the calling property's name, e.g.
        /// WrongRozmer3Value.
        /// </summary>
        protected void SetProperty<T>(ref T prop, T value, [CallerMemberName] string propertyName = null)
        {
            if (!object.Equals(prop, value))
            {
                prop = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Checks only computed dimensions, indices pocetZadavanychRozmeru through pocetRozmeru-1,
        /// reading values from TvarKridla.Rozmery but limits from Data.Rozmery. Example: with 3
        /// entered and 6 in total, indices 3, 4 and 5 are checked and WrongRozmer4Value to
        /// WrongRozmer6Value are set. Does nothing when TvarKridla is null.
        /// </summary>
        public void CheckVypocteneRozmery()
        {
            if (Data.TvarKridla != null)
            {
                for (int i = Data.TvarKridla.pocetZadavanychRozmeru; i < Data.TvarKridla.pocetRozmeru; i++)
                {
                    double hodnota = Data.TvarKridla.Rozmery[i].Hodnota;
                    // Bounds are inclusive: a value equal to MinHodnota or MaxHodnota passes.
                    bool ret = (hodnota < Data.Rozmery[i].MinHodnota || hodnota > Data.Rozmery[i].MaxHodnota) ? false : true;
                    SetWrongRozmerValue(i, ret);
                }
            }
        }

        /// <summary>
        /// The value is stored even when out of range, so an invalid entry still reaches the data;
        /// only the flag and the return value report the failure. With check false, any value is
        /// accepted and the flag is cleared.
        /// </summary>
        public bool CheckZadavanyRozmer(double val, int index, bool check = true)
        {
            bool ret = true;
            if (check)
            {
                if (val < Data.Rozmery[index].MinHodnota ||
                    val > Data.Rozmery[index].MaxHodnota)
                {
                    ret = false;
                }
            }
            // Writes Rozmery entries directly, bypassing the HodnotaRn setters, so no
            // PropertyChanged is raised for the value; TvarKridla must be non-null here, unlike in
            // CheckVypocteneRozmery.
            Data.Rozmery[index].Hodnota =  Data.TvarKridla.Rozmery[index].Hodnota = val;
            SetWrongRozmerValue(index, ret);
            return ret;
        }

        /// <summary>
        /// ret is true for a valid value, so each flag receives its negation; an index outside 0..7
        /// matches no case and changes nothing.
        /// </summary>
        private void SetWrongRozmerValue(int index, bool ret)
        {
            switch (index)
            {
                case 0:
                    WrongRozmer1Value = !ret;
                    break;
                case 1:
                    WrongRozmer2Value = !ret;
                    break;
                case 2:
                    WrongRozmer3Value = !ret;
                    break;
                case 3:
                    WrongRozmer4Value = !ret;
                    break;
                case 4:
                    WrongRozmer5Value = !ret;
                    break;
                case 5:
                    WrongRozmer6Value = !ret;
                    break;
                case 6:
                    WrongRozmer7Value = !ret;
                    break;
                case 7:
                    WrongRozmer8Value = !ret;
                    break;
            }
        }

        /// <summary>
        /// Lets callers refresh a binding by name after changes that bypass the property setters,
        /// such as replacing Data or calling CheckZadavanyRozmer.
        /// </summary>
        public void InvokePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion /Support methods
    }
}
