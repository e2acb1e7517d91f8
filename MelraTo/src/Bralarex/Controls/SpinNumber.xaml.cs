/*
 * An integer spinner whose text box tbValue is the single point where a number is clamped into
 * MinValue to MaxValue and committed to Value. Setting Value writes its text. Editing the text,
 * either by typing or with the up and down buttons stepping by ValueStep, parses it, clamps it,
 * stores Value and raises the bubbling ValueChanged routed event. Raising MinValue above Value or
 * lowering MaxValue below it rewrites the text to the new bound, which then passes through the
 * same clamp. The constructor widens both bounds to the full int range, since both default to 0 in
 * their metadata.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Bralarex.Controls
{
    /// <summary>
    /// Interaction logic for SpinNumber.xaml
    /// </summary>
    public partial class SpinNumber : UserControl
    {
        #region DEFINICE VLASTNOSTI

        /// <summary>
        /// Vlastnost ValueProperty obsahuje hodnotu.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(SpinNumber),
                new FrameworkPropertyMetadata((int)0, new PropertyChangedCallback(OnValueChanged)));
        /// <summary>
        /// Vlastnost ValueStepProperty obsahuje krok hodnoty pro prida nebo ubrani.
        /// </summary>
        public static readonly DependencyProperty ValueStepProperty = DependencyProperty.Register("ValueStep", typeof(int), typeof(SpinNumber),
                new FrameworkPropertyMetadata((int)0));
        /// <summary>
        /// Minimální hodnota textboxu.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(int), typeof(SpinNumber),
                new FrameworkPropertyMetadata((int)0, new PropertyChangedCallback(OnMinValueChanged)));
        /// <summary>
        /// Maximální hodnota textboxu.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(int), typeof(SpinNumber),
                new FrameworkPropertyMetadata((int)0, new PropertyChangedCallback(OnMaxValueChanged)));
        //==============================================================================================================
        #endregion
        #region PROPERTY
        public int Value
        {
            get
            {
                return (int)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// The callback reports the value that was set, so the text box follows Value.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Get the owner control.
            SpinNumber numberControl = (SpinNumber)d;
            // Get the old value.
            int oldValue = (int)e.OldValue;
            int newValue = (int)e.NewValue;
            // Call the ValueChanged method.
            numberControl.OnValueChanged(oldValue, newValue);
        }
        /// <summary>
        /// Metoda volana pro uzivatelske definice reakce na zmenu hodnoty.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnValueChanged(int oldValue, int newValue)
        {
            // Only a real change rewrites the text. tbValue_TextChanged then finds the text equal
            // to Value and commits nothing, so a Value set from code is shown as given and raises
            // no ValueChanged event.
            if (oldValue != newValue)
            {
                tbValue.Text = newValue.ToString();
            }
        }

        /// <summary>
        /// Krok inkrementace nebo dekremetace hodnoty.
        /// </summary>
        public int ValueStep
        {
            get
            {
                return (int)GetValue(ValueStepProperty);
            }
            set
            {
                SetValue(ValueStepProperty, value);
            }
        }

        /// <summary>
        /// Minimální hodnota textboxu.
        /// </summary>
        public int MinValue
        {
            get
            {
                return (int)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }

        private static void OnMinValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpinNumber numberControl = (SpinNumber)d;
            int oldMinValue = (int)e.OldValue;
            int newMinValue = numberControl.MinValue;
            numberControl.OnMinValueChanged(oldMinValue, newMinValue);
        }
        protected virtual void OnMinValueChanged(int oldMinValue, int newMinValue)
        {
            // Only a minimum raised above the current Value moves the text. For example, with
            // Value 3 and MinValue going from 0 to 5, the text becomes "5", and
            // tbValue_TextChanged stores Value 5 and raises ValueChanged; lowering the minimum
            // leaves Value as it is.
            if (newMinValue > oldMinValue && newMinValue > this.Value)
            {
                tbValue.Text = newMinValue.ToString();
            }
        }

        /// <summary>
        /// Maximální hodnota textboxu.
        /// </summary>
        public int MaxValue
        {
            get
            {
                return (int)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }

        private static void OnMaxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpinNumber numberControl = (SpinNumber)d;
            int oldMaxValue = (int)e.OldValue;
            int newMaxValue = numberControl.MaxValue;
            numberControl.OnMaxValueChanged(oldMaxValue, newMaxValue);
        }
        protected virtual void OnMaxValueChanged(int oldMaxValue, int newMaxValue)
        {
            // Mirrors the minimum case: with Value 20 and MaxValue going from 50 to 10, the text
            // becomes "10", which tbValue_TextChanged commits as Value 10.
            if (newMaxValue < oldMaxValue && newMaxValue < this.Value)
            {
                tbValue.Text = newMaxValue.ToString();
            }
        }
        //==============================================================================================================
        #endregion
        #region UDALOSTI

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(SpinNumber));

        /// <summary>
        /// Backed by the routed ValueChangedEvent, so ancestors can also handle it as it bubbles up
        /// through the tree.
        /// </summary>
        public event RoutedEventHandler ValueChanged
        {
            add
            {
                AddHandler(ValueChangedEvent, value);
            }
            remove
            {
                RemoveHandler(ValueChangedEvent, value);
            }
        }

        protected RoutedEventArgs RaiseValueChangedEvent(int arg)
        {
            return RaiseValueChangedEvent(this, arg);
        }

        /// <summary>
        /// The arguments carry only the event identity, so handlers read the new number from the
        /// sender's Value; a null target raises nothing and returns null.
        /// </summary>
        internal static RoutedEventArgs RaiseValueChangedEvent(DependencyObject target, int arg)
        {
            if (target == null)
            {
                return null;
            }

            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = SpinNumber.ValueChangedEvent;

            RoutedEventHelper.RaiseEvent(target, args);

            return args;
        }

        //==============================================================================================================
        #endregion
        #region METODY A EVENTY

        public SpinNumber()
        {
            // InitializeComponent runs first because the property callbacks write to tbValue.
            // Widening the bounds away from their metadata default of 0, which would otherwise
            // clamp every number to 0, moves no text, because the minimum only drops and the
            // maximum only rises.
            InitializeComponent();
            this.MinValue = int.MinValue;
            this.MaxValue = int.MaxValue;
            this.ValueStep = 1;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void btUp_Click(object sender, RoutedEventArgs e)
        {
            int tval = 0;
            int oldTval = 0;
            // Unparsable text leaves both tval and oldTval at 0, so the click writes "0", which
            // tbValue_TextChanged then clamps.
            if (Int32.TryParse(tbValue.Text, out tval))
            {
                oldTval = tval;
                tval += this.ValueStep;
            }
            // A step past MaxValue is refused rather than clamped: with MaxValue 10, step 5 and
            // text "8", the result 13 exceeds 10, so "8" is kept.
            tval = (tval > this.MaxValue ? oldTval : tval);
            // Writing the text runs tbValue_TextChanged, which commits Value and raises
            // ValueChanged.
            tbValue.Text = tval.ToString();
        }

        private void btDown_Click(object sender, RoutedEventArgs e)
        {
            int tval = 0;
            int oldTval = 0;
            if (Int32.TryParse(tbValue.Text, out tval))
            {
                oldTval = tval;
                tval -= this.ValueStep;
            }
            // Mirrors btUp_Click: with MinValue 0, step 5 and text "3", the result -2 is below 0,
            // so "3" is kept.
            tval = (tval < this.MinValue ? oldTval : tval);
            tbValue.Text = tval.ToString();
        }

        private void tbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            int tval = 0;
            // Empty or unparsable text yields 0 before clamping; for example, with a range of 1 to
            // 10, "abc" becomes 1 and "15" becomes 10.
            Int32.TryParse(tbValue.Text, out tval);
            tval = (tval < this.MinValue ? this.MinValue : tval);
            tval = (tval > this.MaxValue ? this.MaxValue : tval);
            // Text that already matches Value, as after OnValueChanged writes it, is not committed
            // again.
            if (tbValue.Text != this.Value.ToString())
            {
                tbValue.Text = tval.ToString();
                // Setting Value runs OnValueChanged, which writes the same number to the text box,
                // so text and Value agree.
                this.Value = tval;
                // Raised only after Value is stored, so handlers read the clamped number.
                RaiseValueChangedEvent(tval);
            }
        }

        //==============================================================================================================
        #endregion
    }
}
