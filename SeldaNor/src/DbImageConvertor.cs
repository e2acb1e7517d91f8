using System.IO;
using System.Windows.Media.Imaging;

namespace SeldaNor
{
    /// <summary>
    /// Trida pro konverzi z pole bytu
    /// </summary>
    internal class DbImageConvertor
    {
        /// <summary>
        /// Staticka metoda
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static BitmapImage GetBitmapImageFromBytes(byte[] bytes)
        {
            BitmapImage returnImage;
            // The stream is disposed at the end of the block, so OnLoad must decode the pixels
            // before EndInit returns.
            using (var stream = new MemoryStream(bytes))
            {
                returnImage = new BitmapImage();
                returnImage.BeginInit();
                returnImage.StreamSource = stream;
                returnImage.CacheOption = BitmapCacheOption.OnLoad;
                returnImage.EndInit();
                // A frozen image is read-only and can be used from threads other than the one that
                // created it.
                returnImage.Freeze(); //to allow shallow copy access 
            }
            return returnImage;
        }
    }
}
