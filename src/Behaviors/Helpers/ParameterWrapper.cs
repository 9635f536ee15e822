using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace MVVM.Behaviors.Helpers
{
    /// <summary>
    /// Wrapper holding the three section of data needed for a command execution on a view model.
    /// </summary>
    public class ParameterWrapper
    {
        /// <summary>
        /// Internal sender property
        /// </summary>
        private object sender;
        /// <summary>
        /// Internal event args to hold event data information
        /// </summary>
        private EventArgs e;
        /// <summary>
        /// Internal parameter to not data into bindings and hold data
        /// </summary>
        private object parameter;
        /// <summary>
        /// Public sender accessor
        /// </summary>
        public object Sender { get { return sender; } }
        /// <summary>
        /// Public event arg accessor
        /// </summary>
        public EventArgs E { get { return e; } }
        /// <summary>
        /// Public parameter accessor
        /// </summary>
        public object Parameter { get { return parameter; } }
        /// <summary>
        /// Constructor to provide fully designated wrapping of the three parameters
        /// </summary>
        /// <param name="sender">Public sender object</param>
        /// <param name="e">Event arg information</param>
        /// <param name="parameter">Parameter object to store data</param>
        public ParameterWrapper(object sender, EventArgs e, object parameter)
        {
            // All three values are read-only after construction, and the sender is the object that
            // raised the event.
            this.sender = sender;
            this.e = e;
            this.parameter = parameter;
        }
    }
}
