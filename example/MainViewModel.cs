using System.Windows;
using System.Windows.Input;
using MVVM.Base;
using MVVM.Behaviors.Helpers;

namespace MVVM.Example
{
    /// <summary>
    /// View model of the example window: counts clicks and tells which mouse event came last
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// Text shown by the window
        /// </summary>
        private string status = "Nothing yet";

        /// <summary>
        /// Number of clicks of the button
        /// </summary>
        private int clicks;

        /// <summary>
        /// Builds the commands that the window binds its events to
        /// </summary>
        public MainViewModel()
        {
            this.ClickCommand = new Command(parameter => this.Status = string.Format("{0} clicked {1} times", parameter, ++this.clicks));
            this.EnterCommand = new Command(parameter =>
            {
                var wrapper = (ParameterWrapper)parameter;
                this.Status = "Mouse entered at " + ((MouseEventArgs)wrapper.E).GetPosition((IInputElement)wrapper.Sender);
            });
            this.LeaveCommand = new Command(parameter => this.Status = "Mouse left " + parameter);
        }

        /// <summary>
        /// Text shown by the window, notified on every change
        /// </summary>
        public string Status
        {
            get { return this.status; }
            set
            {
                this.status = value;
                this.NotifyPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Command run by the button's Click event, with the button as parameter
        /// </summary>
        public ICommand ClickCommand { get; private set; }

        /// <summary>
        /// Command run by the border's MouseEnter event, with all the event data
        /// </summary>
        public ICommand EnterCommand { get; private set; }

        /// <summary>
        /// Command run by the border's MouseLeave event, with its parameter
        /// </summary>
        public ICommand LeaveCommand { get; private set; }
    }
}
