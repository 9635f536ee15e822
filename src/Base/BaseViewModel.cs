using System.ComponentModel;
using System.Windows.Threading;

namespace MVVM.Base
{
    /// <summary>
    /// Base Class to be used for all view models being used in the application
    /// Handles basic property notifications and data dispatching.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Event called whenever the WPF application needs to be notified about a change
        /// to the property
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reference to the main or primary dispatcher for the application. Only set for
        /// view models that are started via the thread that the dispatcher is running on
        /// </summary>
        public Dispatcher MainDispatcher
        {
            // The getter is public so callers outside the class can marshal work back to the
            // captured dispatcher.
            get;
            // Subclasses may replace the dispatcher, for example when built on a worker thread but
            // bound to the main one.
            protected set;
        }
        /// <summary>
        /// Application base constructor that sets the dispatcher based on what is currently
        /// running. Expected to called on main thread only other wise MainDispatcher will
        /// be set to the dispatcher of the current thread.
        /// </summary>
        public BaseViewModel()
        {
            // Dispatcher.CurrentDispatcher makes a new dispatcher for a thread that has none, so
            // building on a worker thread captures that thread, not the UI thread.
            MainDispatcher = Dispatcher.CurrentDispatcher;
        }
        /// <summary>
        /// Property to call the event and propogate property changes to the WPF Application
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // A null event means no one is bound yet, and raising it would throw.
            if (this.PropertyChanged != null)
            {
                // The sender is this view model, so a binding gets the instance whose property
                // changed.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
