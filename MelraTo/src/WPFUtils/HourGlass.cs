using System;
using System.Windows.Input;

namespace WPFUtils
{
    /// <summary>
    /// Přesýpací hodiny: Show(true) ukáže nad celou aplikací kurzor čekání, Show(false) nebo
    /// Dispose() vrátí kurzor, který platil předtím.
    /// </summary>
    public class HourGlass : IDisposable
    {
        private Cursor previous;
        private bool shown;

        public void Show(bool show)
        {
            if (show && !shown)
            {
                previous = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                shown = true;
            }
            else if (!show && shown)
            {
                Mouse.OverrideCursor = previous;
                shown = false;
            }
        }

        public void Dispose()
        {
            Show(false);
        }
    }
}
