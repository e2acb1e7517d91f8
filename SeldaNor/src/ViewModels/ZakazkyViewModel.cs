/*
 * Holds a from/to date pair whose setters call the base class's SetProperty, alongside Today,
 * which is midnight of the current date.
 */
using SeldaNor.ViewModels.Base;
using System;

namespace SeldaNor.ViewModels
{
    public class ZakazkyViewModel : BasicViewModel
    {
        public DateTime Today { get { return DateTime.Today; } }

        private DateTime _ZakazkyDo;
        private DateTime _ZakazkyOd;


        public DateTime ZakazkyDo
        {
            get { return _ZakazkyDo; }
            set { SetProperty(ref _ZakazkyDo, value); ; }
        }

        public DateTime ZakazkyOd
        {
            get { return _ZakazkyOd; }
            set { SetProperty(ref _ZakazkyOd, value); ; }
        }


        public ZakazkyViewModel()
        {
            // The fields are set directly, bypassing SetProperty. Because Now carries the time,
            // built at 09:05, both bounds sit at 09:05.
            _ZakazkyDo = DateTime.Now;
            _ZakazkyOd = ZakazkyDo.AddDays(-30);
        }
    }
}
