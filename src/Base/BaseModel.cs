using System.ComponentModel;
using System.Windows;

namespace MVVM.Base
{
    /// <summary>
    /// Base Class to be used for all models being used in the application
    /// Handles basic property notifications.
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Base constructor to allow PropertyChanged event to be used by subclasses
        /// </summary>
        protected BaseModel()
        {

        }
        /// <summary>
        /// Event called whenever the WPF application needs to be notified about a change
        /// to the property
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Property to call the event and propogate property changes to the WPF Application
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so raising it without this check would
            // throw.
            if (this.PropertyChanged != null)
            {
                // Subscribers added or removed on another thread between the check and this call
                // are not guarded against here.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
