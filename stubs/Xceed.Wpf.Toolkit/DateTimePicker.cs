// Stand-in for the Extended WPF Toolkit's DateTimePicker: WPF's DatePicker with the toolkit's
// Value (date and time, kept when another day is picked) and Format, as SeldaNor uses them.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public enum DateTimeFormat
    {
        FullDateTime,
        ShortDate
    }

    public class DateTimePicker : DatePicker
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(DateTime?), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// ShortDate shows the date in its short form, any other format in its long form.
        /// </summary>
        public DateTimeFormat Format
        {
            get { return SelectedDateFormat == DatePickerFormat.Short ? DateTimeFormat.ShortDate : DateTimeFormat.FullDateTime; }
            set { SelectedDateFormat = value == DateTimeFormat.ShortDate ? DatePickerFormat.Short : DatePickerFormat.Long; }
        }

        public DateTimePicker()
        {
            SelectedDateFormat = DatePickerFormat.Long;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimePicker p = (DateTimePicker)d;
            DateTime? v = (DateTime?)e.NewValue;
            if (p.SelectedDate?.Date != v?.Date)
            {
                p.SelectedDate = v;
            }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            // A day picked in the calendar keeps the time of the value it replaces.
            if (SelectedDate?.Date != Value?.Date)
            {
                Value = SelectedDate.HasValue ? SelectedDate.Value.Date + (Value?.TimeOfDay ?? TimeSpan.Zero) : (DateTime?)null;
            }
        }
    }
}
