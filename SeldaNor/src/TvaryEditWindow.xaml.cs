/*
 * Dialog that creates a new shape record from a name, five R text values and an image file stored
 * as raw bytes. bFile_Click fills the path box from a file dialog. okButton_Click requires every
 * text box to be filled. It rejects a name that SelbeVanine.ExistsTvar reports as taken and a path
 * that does not exist. It then reads the file and passes the bytes to AddTvar. FindVisualChildren
 * is the depth-first walk used for the empty-box check.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using SelbeVan;

using Microsoft.Win32;

using WPFUtils;

namespace SeldaNor
{
    public partial class TvaryEditWindow : Window
    {
        public TvaryEditWindow()
        {
            InitializeComponent();
        }

        // Recursive visual search
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // A null root yields an empty sequence instead of throwing.
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    // Pre-order: a matching child is yielded before its descendants. The recursion
                    // still enters matching children, so nested matches are returned too.
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the buffer from the stream length and returns the file content as it is, with no
        /// image decoding; the caller checks first that the file exists.
        /// </summary>
        public static byte[] ImageToBinary(string imagePath)
        {
            FileStream fStream = new FileStream(imagePath, FileMode.Open, FileAccess.Read);
            byte[] data = new byte[fStream.Length];
            fStream.Read(data, 0, (int)fStream.Length);
            fStream.Close();
            return data;
        }

        private void bFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            // ShowDialog returns bool?, so cancel and null both leave the path box unchanged.
            if (op.ShowDialog() == true)
            {
                tbSoubor.Text = op.FileName;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            //Ensure all is filled
            foreach (var c in FindVisualChildren<TextBox>(this))
            {
                if (c is TextBox && c.Text == "") { c.Focus(); return; }
            }

            string Nazev = this.tbNazev.Text;
            string R1 = this.tbR1.Text;
            string R2 = this.tbR2.Text;
            string R3 = this.tbR3.Text;
            string R4 = this.tbR4.Text;
            string R5 = this.tbR5.Text;

            // The name is checked before the file, so a taken name is reported even when the path
            // is also bad.
            if (SelbeVanine.ExistsTvar(Nazev))
            {
                MessageBox.Show("Název tvaru již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (!File.Exists(tbSoubor.Text))
            {
                MessageBox.Show("Soubor neexistuje. Zadejte jiný.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var imgmem = ImageToBinary(tbSoubor.Text);
            var eng = new SelbeVanine();
            eng.AddTvar(Nazev, imgmem, R1, R2, R3, R4, R5);
            // A true DialogResult is what makes TvaryWindow reload its list.
            DialogResult = true;
            Close();
        }
    }
}
