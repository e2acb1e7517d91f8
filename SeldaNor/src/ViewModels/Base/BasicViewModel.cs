using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SeldaNor.ViewModels.Base
{
    /// <summary>
    /// Base of the view models: change notification for the bound properties.
    /// </summary>
    public class BasicViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when object.Equals reports a change. The property name comes
        /// from the calling member.
        /// </summary>
        protected void SetProperty<T>(ref T prop, T value, [CallerMemberName] string propertyName = null)
        {
            if (!object.Equals(prop, value))
            {
                prop = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
