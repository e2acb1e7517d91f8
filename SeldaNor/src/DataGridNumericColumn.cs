using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SeldaNor
{
    /// <summary>
    ///     Numericky sloupec
    /// </summary>
    internal class DataGridNumericColumn : DataGridTextColumn
    {
        /// <summary>
        /// Every edit session attaches the numeric filter to the cell's TextBox before the base
        /// column prepares it, so typed text is screened from the first keystroke.
        /// </summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            //editingElement je textova bunka typu textbox
            (editingElement as TextBox).PreviewTextInput += OnPreviewTextInput;
            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        /// <summary>
        ///     Aplikuje pouze numericky vstup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //regex, aby system povolil desetine mista
            try
            {

                // This pattern matches every string, even an empty one, and is never applied; the
                // loop below does the filtering.
                var tbRegex = new Regex(@"[0-9+-.,]*", RegexOptions.Compiled | RegexOptions.Singleline);
                string array = e.Text;
                for (int i = 0; i < array.Length; i++)
                {
                    char ch = array[i];
                    // Digits, dot, comma, plus and minus pass, so "12,5" and "-3" can be typed;
                    // one other character in the composed text rejects the whole input.
                    if (!char.IsDigit(ch) && ch != '.' && ch != ',' && ch != '+' && ch != '-')
                    {
                        e.Handled = true; //v pripade, ze pismeno, znak neprojde pujde e.handled
                        break;
                    }
                }
            }

            catch
            {
                // Any failure while checking rejects the input rather than letting it through.
                e.Handled = true;
            }
        }
    }
}
