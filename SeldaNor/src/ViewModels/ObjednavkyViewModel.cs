/*
 * Keeps an editable from/to date pair, with changes going through the base class's SetProperty,
 * plus Today, the current date at midnight.
 */
using SeldaNor.ViewModels.Base;
using System;

namespace SeldaNor.ViewModels
{
    public class ObjednavkyViewModel : BasicViewModel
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


        public ObjednavkyViewModel()
        {
            // Now keeps the time of day: if built at 14:20, both ends fall at 14:20, thirty days
            // apart.
            _ZakazkyDo = DateTime.Now;
            _ZakazkyOd = ZakazkyDo.AddDays(-30);
        }
    }
}
