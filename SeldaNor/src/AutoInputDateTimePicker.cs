using System;
using System.Linq;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Date picker of the date filters (ObjednavkyWindow, ZakazkyWindow). A date typed in part is
    /// completed from today: "15" is the 15th of this month, "15.3" the 15th of March this year.
    /// </summary>
    public class AutoInputDateTimePicker : Xceed.Wpf.Toolkit.DateTimePicker
    {
        protected override void OnDateValidationError(DatePickerDateValidationErrorEventArgs e)
        {
            int[] parts = e.Text.Split(new[] { '.', '/', '-', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => int.TryParse(p, out int n) ? n : -1).ToArray();
            DateTime today = DateTime.Today;
            int day = parts.Length > 0 ? parts[0] : -1;
            int month = parts.Length > 1 ? parts[1] : today.Month;
            int year = parts.Length > 2 ? (parts[2] < 100 ? 2000 + parts[2] : parts[2]) : today.Year;
            if (parts.Length <= 3 && month >= 1 && month <= 12 && year >= 1 && year <= 9999 && day >= 1 && day <= DateTime.DaysInMonth(year, month))
            {
                SelectedDate = new DateTime(year, month, day);
                e.ThrowException = false;
                return;
            }
            base.OnDateValidationError(e);
        }
    }
}
