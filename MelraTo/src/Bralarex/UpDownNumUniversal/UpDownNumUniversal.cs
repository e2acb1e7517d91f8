/*
 * Numeric spin box over a nullable decimal. The inner TextBox holds the text and the value field
 * holds the number parsed from it. Only the Value setter rounds to Decimals, caps at Maximum and
 * rewrites the text. Typing updates value on each TextChanged through Parse, and losing focus runs
 * the setter to tidy the text. The arrow buttons, the Up/Down keys and the mouse wheel all go
 * through Step, which adds ±1 through the setter. FormatType swaps the TextBoxMaskBehavior mask
 * and reapplies the current value at the new precision.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Soldafen.Common.WPF;

namespace Bralarex.UpDownNumUniversal
{
    /// <summary>
    /// Číselné pole se šipkami (jako SpinNumber), ale s hodnotou decimal?: prázdné pole je null.
    /// FormatType volí celé číslo, nebo tři desetinná místa; šipky, klávesy nahoru/dolů a kolečko
    /// myši mění hodnotu o 1, nejvýše na Maximum.
    /// </summary>
    public class UpDownNumUniversal : UserControl
    {
        /// <summary>
        /// Formát čísla; program používá pro tytéž dva formáty více jmen.
        /// </summary>
        public enum NumFormatType
        {
            /// <summary>
            /// The aliases share the values 0 and 1, so comparing with Integer also matches Int and
            /// Numeric0.
            /// </summary>
            Integer = 0,
            Int = Integer,
            Numeric0 = Integer,
            Decimal = 1,
            Dec = Decimal,
            Numeric3 = Decimal,
        }

        private readonly TextBox tbValue = new TextBox();
        private NumFormatType formatType = NumFormatType.Integer;
        /// <summary>
        /// Between focus changes this holds the unrounded number parsed from the typed text. Each
        /// Value set writes text, and TextChanged then parses that text back into this field.
        /// </summary>
        private decimal? value;

        public UpDownNumUniversal()
        {
            Maximum = Decimal.MaxValue;
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            tbValue.VerticalContentAlignment = VerticalAlignment.Center;
            Grid.SetRowSpan(tbValue, 2);
            TextBoxMaskBehavior.SetMask(tbValue, MaskType.Integer);
            // Parse caps the number but does not round it. In Decimal mode a typed "1.23456" stays
            // 1.23456 until LostFocus rounds it to 1.235.
            tbValue.TextChanged += (s, e) => value = Parse(tbValue.Text);
            tbValue.LostFocus += (s, e) => Value = value;
            tbValue.PreviewKeyDown += tbValue_PreviewKeyDown;
            // Delta is positive when the wheel turns away from the user, and that direction steps
            // up.
            tbValue.MouseWheel += (s, e) => Step(e.Delta > 0 ? 1 : -1);
            grid.Children.Add(tbValue);
            grid.Children.Add(CreateButton("▲", 0, 1));
            grid.Children.Add(CreateButton("▼", 1, -1));
            Content = grid;
        }

        /// <summary>Hodnota pole; null, když je pole prázdné nebo v něm není číslo.</summary>
        public decimal? Value
        {
            get { return value; }
            set
            {
                // Math.Round on decimal rounds halves to even, so in Integer mode 2.5 becomes 2
                // and 3.5 becomes 4. The cap is applied after rounding, so no value above Maximum
                // is kept.
                this.value = value.HasValue ? Math.Min(Math.Round(value.Value, Decimals), Maximum) : (decimal?)null;
                // "F0" or "F3" formats in the current culture, so 1.5 in Decimal mode shows as
                // 1.500 with the culture's separator. Parse reads that separator back.
                tbValue.Text = this.value.HasValue ? this.value.Value.ToString("F" + Decimals) : String.Empty;
            }
        }

        public decimal Maximum { get; set; }

        public string Text
        {
            get { return tbValue.Text; }
            set { tbValue.Text = value; }
        }

        public NumFormatType FormatType
        {
            get { return formatType; }
            set
            {
                formatType = value;
                // Setting Value again rounds an existing number to the new precision. For example,
                // 1.6 becomes 2 when switching to Integer.
                TextBoxMaskBehavior.SetMask(tbValue, value == NumFormatType.Integer ? MaskType.Integer : MaskType.Decimal);
                Value = this.value;
            }
        }

        private int Decimals
        {
            get { return formatType == NumFormatType.Integer ? 0 : 3; }
        }

        // Přijme desetinnou tečku i čárku; nad Maximum vrátí Maximum.
        private decimal? Parse(string text)
        {
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!Decimal.TryParse(text.Replace(".", sep).Replace(",", sep), NumberStyles.Number, CultureInfo.CurrentCulture, out decimal d))
                return null;
            return Math.Min(d, Maximum);
        }

        private void Step(int delta)
        {
            // An empty field counts as 0, so Up on an empty box gives 1. There is no lower bound,
            // so Down from 0 gives -1.
            Value = (value ?? 0) + delta;
            tbValue.CaretIndex = tbValue.Text.Length;
        }

        private void tbValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Step(e.Key == Key.Up ? 1 : -1);
                // Marking the key as handled keeps the TextBox from also moving the caret.
                e.Handled = true;
            }
        }

        private RepeatButton CreateButton(string content, int row, int delta)
        {
            // The button cannot take focus, so a click leaves focus in the TextBox and its
            // LostFocus does not fire. A RepeatButton keeps raising Click while it is held, so
            // holding it steps the value repeatedly.
            RepeatButton bt = new RepeatButton { Content = content, FontSize = 6, Focusable = false };
            Grid.SetColumn(bt, 1);
            Grid.SetRow(bt, row);
            bt.Click += (s, e) => Step(delta);
            return bt;
        }
    }
}
