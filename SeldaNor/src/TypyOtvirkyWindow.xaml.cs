/*
 * Shows the stored opening types in dgOtvirky, each as an ObrPopis row with a code, a bitmap
 * decoded from the stored bytes, and an ID. Add and Edit open TypOtvirkyEditWindow as a modal
 * child and reload the list only when that dialog returns true. Delete refuses a record that
 * IsTypOtvirkyUsed reports, asks for confirmation, then deletes and reloads. LoadData always
 * rebuilds the whole list from SelbeVanine rather than updating rows in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SeldaNor
{
    /// <summary>
    ///     Interaction logic for TypyOtvirkyWindow.xaml
    /// </summary>
    public partial class TypyOtvirkyWindow : Window
    {
        /// <summary>
        /// Replaced by LoadData on every reload and bound as the grid's ItemsSource.
        /// </summary>
        public List<ObrPopis> otvirky;

        public TypyOtvirkyWindow()
        {
            InitializeComponent();
            otvirky = new List<ObrPopis>();
        }
        [Obsolete("Vubec Nepouzito")]
        public static System.Drawing.Image BinaryToImage(byte[] data)
        {
            var ms = new MemoryStream();
            ms.Write(data, 0, data.Length);
            return System.Drawing.Image.FromStream(ms);
        }

        /// <summary>
        /// With BitmapCacheOption.OnLoad the image is decoded during EndInit, so the stream can be
        /// disposed when the using block ends. Freeze makes the bitmap immutable.
        /// </summary>
        BitmapImage GetBitmapImageFromBytes(Byte[] bytes)
        {
            BitmapImage image;

            using (MemoryStream memStream = new MemoryStream(bytes))
            {
                image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = memStream;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
            }

            return image;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            var lst = new SelbeVan.SelbeVanine().GetTypyOtvirkyList();
            // A List raises no change notifications, so the grid shows reloaded rows because a new
            // list is assigned to ItemsSource.
            otvirky = new List<ObrPopis>();
            foreach (SelbeVan.TypyOtvirky to in lst)
            {
                var ObrPopis = new ObrPopis();
                ObrPopis.Oznaceni = to.Kod;
               ObrPopis.Obrazek = GetBitmapImageFromBytes(to.Obr);
                ObrPopis.ID = to.TypOtvirkyID;
                otvirky.Add(ObrPopis);
            }
            dgOtvirky.ItemsSource = otvirky;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var frm = new TypOtvirkyEditWindow();
            frm.Owner = this;
            // The edit window sets DialogResult true only after a successful save; closing it any
            // other way gives false.
            if (frm.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            if (dgOtvirky.SelectedItem == null) return;
            var frm = new TypOtvirkyEditWindow();
            frm.Owner = this;
            frm.EditMode = true;
            var sel = (ObrPopis) dgOtvirky.SelectedItem;
            // Only the ID and code are handed over, not the image, so in edit mode tbSoubor starts
            // empty and the save sends null image bytes unless a file is chosen.
            var to = new SelbeVan.TypyOtvirky {TypOtvirkyID = sel.ID, Kod = sel.Oznaceni};
            frm.TypOtvirky = to;
            if (frm.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgOtvirky.SelectedItem == null) return;
            Guid id = ((ObrPopis) dgOtvirky.SelectedItem).ID;
            var rt = new SelbeVan.SelbeVanine();
            // Runs before the confirmation prompt, so a record in use is refused without asking.
            if (rt.IsTypOtvirkyUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return;
            }
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo,
                MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                rt.DeleteTypOtvirky(id);
                LoadData();
            }
        }
    }
}
