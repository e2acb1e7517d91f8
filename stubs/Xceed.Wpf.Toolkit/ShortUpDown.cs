// Stand-in for the Extended WPF Toolkit's ShortUpDown: a text box holding a short number, with
// Value, Minimum, Maximum and Text as SeldaNor uses them; the Up and Down keys step the value.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public class ShortUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(short?), typeof(ShortUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        /// <summary>
        /// The number shown; null while the text is empty or no short number.
        /// </summary>
        public short? Value
        {
            get { return (short?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public short? Minimum { get; set; }

        public short? Maximum { get; set; }

        private static object CoerceValue(DependencyObject d, object value)
        {
            ShortUpDown s = (ShortUpDown)d;
            short? v = (short?)value;
            if (v.HasValue && s.Minimum.HasValue && v < s.Minimum) return s.Minimum;
            if (v.HasValue && s.Maximum.HasValue && v > s.Maximum) return s.Maximum;
            return v;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShortUpDown s = (ShortUpDown)d;
            string text = e.NewValue?.ToString() ?? string.Empty;
            if (s.Text != text)
            {
                s.Text = text;
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            Value = short.TryParse(Text, out short v) ? v : (short?)null;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                int step = e.Key == Key.Up ? 1 : -1;
                int v = (Value ?? Minimum ?? 0) + step;
                if (v >= short.MinValue && v <= short.MaxValue)
                {
                    Value = (short)v;
                }
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
