using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Soldafen.Common.WPF
{
    /// <summary>
    /// Připojená vlastnost Mask: omezí TextBox na text daného MaskType (Any = cokoliv,
    /// Integer = celé číslo se znaménkem, Decimal = číslo s desetinnou čárkou nebo tečkou).
    /// Psaní, mezera i vložení ze schránky, které by daly jiný text, se odmítnou.
    /// </summary>
    public static class TextBoxMaskBehavior
    {
        public static readonly DependencyProperty MaskProperty = DependencyProperty.RegisterAttached("Mask", typeof(MaskType), typeof(TextBoxMaskBehavior),
                new FrameworkPropertyMetadata(MaskType.Any, new PropertyChangedCallback(OnMaskChanged)));

        public static MaskType GetMask(TextBox tb)
        {
            return (MaskType)tb.GetValue(MaskProperty);
        }

        public static void SetMask(TextBox tb, MaskType mask)
        {
            tb.SetValue(MaskProperty, mask);
        }

        private static void OnMaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox tb = d as TextBox;
            if (tb == null) return;
            tb.PreviewTextInput -= tb_PreviewTextInput;
            tb.PreviewKeyDown -= tb_PreviewKeyDown;
            DataObject.RemovePastingHandler(tb, tb_Pasting);
            if ((MaskType)e.NewValue != MaskType.Any)
            {
                tb.PreviewTextInput += tb_PreviewTextInput;
                tb.PreviewKeyDown += tb_PreviewKeyDown;
                DataObject.AddPastingHandler(tb, tb_Pasting);
            }
        }

        /// <summary>Platí text pro masku? Prázdný text a samotné znaménko jsou rozepsané číslo.</summary>
        private static bool IsValid(string text, MaskType mask)
        {
            switch (mask)
            {
                case MaskType.Integer:
                    return Regex.IsMatch(text, @"^-?\d*$", RegexOptions.CultureInvariant);
                case MaskType.Decimal:
                    return Regex.IsMatch(text, @"^-?\d*([.,]\d*)?$", RegexOptions.CultureInvariant);
                default:
                    return true;
            }
        }

        // Text, který by v poli vznikl vložením input místo výběru.
        private static string ProposedText(TextBox tb, string input)
        {
            return tb.Text.Remove(tb.SelectionStart, tb.SelectionLength).Insert(tb.SelectionStart, input);
        }

        private static void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            e.Handled = !IsValid(ProposedText(tb, e.Text), GetMask(tb));
        }

        // Mezera nevyvolá PreviewTextInput, proto se odmítá zde.
        private static void tb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space) e.Handled = true;
        }

        private static void tb_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            string pasted = e.DataObject.GetDataPresent(DataFormats.UnicodeText) ? e.DataObject.GetData(DataFormats.UnicodeText) as string : null;
            if (pasted == null || !IsValid(ProposedText(tb, pasted), GetMask(tb)))
            {
                e.CancelCommand();
            }
        }
    }
}
