using System;
using System.Windows.Input;

namespace MVVM.Base
{
    /// <summary>
    /// Abstraction level to define the different operations that can take place during
    /// the events being generated
    /// </summary>
    public class Command : ICommand
    {
        /// <summary>
        /// Event trigger for executing whenever the system commands this object to execute
        /// </summary>
        private readonly Action<object> execute;
        /// <summary>
        /// Event trigger to execute whenever the system needs to know if the command can be
        /// executed
        /// </summary>
        private readonly Predicate<object> canExecute;
        /// <summary>
        /// Construction property to setup the execute and can execute triggers
        /// </summary>
        /// <param name="execute">Main action to execute (must not be null)</param>
        /// <param name="canExecute">Execute predicate</param>
        public Command(Action<object> execute, Predicate<object> canExecute = null)
        {
            // The execute delegate is called with no null check, so a null must be refused here
            // rather than fail later on first use.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            this.execute = execute;
            // A null predicate is allowed and means the command can always run.
            this.canExecute = canExecute;
        }
        /// <summary>
        /// Redirect constructor
        /// </summary>
        /// <param name="execute"></param>
        public Command(Action<object> execute) : this(execute, null)
        {

        }
        /// <summary>
        /// Property that determine if the current command can execute based on the parameter
        /// and true by default if no predicate was provided
        /// </summary>
        /// <param name="parameter">Tag or parameter pass to check if the command can execute</param>
        /// <returns>true if the command is able to execute and false otherwise</returns>
        public bool CanExecute(object parameter)
        {
            // Short-circuit order matters: the predicate is only called when one was supplied.
            return (this.canExecute == null || this.canExecute(parameter));
        }
        /// <summary>
        /// Event data to propogat eif a can execute event has changed
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to CommandManager, so WPF asks for requery on its own
            // schedule, and this class never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            // RequerySuggested holds its handlers weakly, so a subscriber must keep its own
            // reference to a handler to go on receiving it.
            remove { CommandManager.RequerySuggested -= value; }
        }
        /// <summary>
        /// Execute method to start the action with the provided object as the tag.
        /// CanExecute is expected to be called first to determine if the command will
        /// work as such.
        /// </summary>
        /// <param name="parameter">Object to pass to the commands event properties</param>
        public void Execute(object parameter)
        {
            // CanExecute is not checked here, and a caller that skips it runs the action anyway.
            this.execute(parameter);
        }

    }
}
