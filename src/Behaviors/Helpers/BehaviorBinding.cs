using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace MVVM.Behaviors.Helpers
{
    /// <summary>
    /// Internal class to provide all the behvioral properties for mapping an event of an object
    /// to a command in the application view models.
    /// </summary>
    internal class BehaviorBinding : IDisposable
    {
        #region Methods

        /// <summary>
        /// Main method to execute the internal commands and throw all the public
        /// properties to the command handler
        /// </summary>
        /// <param name="sender">Object calling the event</param>
        /// <param name="e">Parameter data to be passed or modified</param>
        public void Execute(object sender, EventArgs e)
        {
            // The stored parameter is kept here so the wrapper below lasts only for this one call.
            object tempParameter = this.CommandParameter;
            if (this.SendAllData)
            {
                ParameterWrapper wrapper = new ParameterWrapper(sender, e, this.CommandParameter);
                // The wrapper is written to the field so that the line that chooses the parameter
                // picks it up.
                this.CommandParameter = wrapper;
            }
            try
            {
                if (this.BindingComplete)
                {
                    // The field is read directly, so parameter is the wrapper when SendAllData is set,
                    // unless the owner takes its place.
                    object parameter = this.ThrowOwnerAsParameter ? this.Owner : this.commandParameter;
                    // CanExecute is checked on every event, and the command is skipped when it returns
                    // false.
                    if (this.Command.CanExecute(parameter))
                    {
                        this.Command.Execute(parameter);
                    }
                }
            }
            finally
            {
                // Restoring the parameter, even when the command throws, stops the wrappers from
                // nesting on later events.
                this.CommandParameter = tempParameter;
            }
        }
        /// <summary>
        /// Binding method to do the actual map of the event on the object to the method call
        /// for the command being targeted.
        /// </summary>
        private void DoBind()
        {
            // Binding waits until all three pieces are present, so the property setters can be
            // called in any order.
            if (this.EventName != null && this.Command != null && this.Owner != null)
            {
                // Only public instance events are found, and attached or routed-only events with
                // no CLR event are not.
                this.Event = this.Owner.GetType().GetEvent(this.EventName,
                                                           BindingFlags.Public | BindingFlags.Instance);
                if (this.Event == null)
                {
                    throw new InvalidOperationException
                        (String.Format("Could not resolve event name {0}", this.EventName));
                }
                // The name lookup finds only one public method called Execute, and it must stay
                // the only one or this becomes ambiguous.
                this.Method = typeof(BehaviorBinding).GetMethod("Execute");
                // The last argument false makes a mismatched handler signature return null instead
                // of throwing, and then the bind silently stays incomplete.
                this.EventHandler = Delegate.CreateDelegate(this.Event.EventHandlerType, this, this.Method, false);
                if (this.EventHandler != null)
                {
                    this.Event.AddEventHandler(this.Owner, this.EventHandler);
                    // Once this is set, the setters for owner, event name and command are all
                    // ignored.
                    this.BindingComplete = true;
                }
            }
        }
        /// <summary>
        /// Public dispose method to manage the cleanup of the object when its finished to
        /// avoid the memory leaks that WPF normally has with regards to events
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                // An unbound instance holds no handler, so there is nothing to remove.
                if (this.BindingComplete)
                {
                    this.Event.RemoveEventHandler(this.Owner, this.EventHandler);
                }
                // A disposed binding stays marked as bound, so its setters still ignore new
                // values.
                this.disposed = true;
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Property of the event method information mapped to the provided event name and required to
        /// do the proper time binding of event to command
        /// </summary>
        private EventInfo Event { get; set; }
        /// <summary>
        /// Property of the method information mapped to the base execute call because the event handling
        /// code must translate it to the specific event handler.
        /// </summary>
        private MethodInfo Method { get; set; }
        /// <summary>
        /// Internal property that holds the reference to the specific bound handler
        /// </summary>
        private Delegate EventHandler { get; set; }
        /// <summary>
        /// Boolean property that specifies if the binding is complete or not. Once the binding
        /// is complete trying to set or change properties in the object has no effect.
        /// </summary>
        public bool BindingComplete
        {
            get;
            private set;
        }
        /// <summary>
        /// Owner property of the object being handled via the events
        /// </summary>
        private DependencyObject owner;
        /// <summary>
        /// Boolean property to determine if the command parameter should be used or
        /// if the internal property should be throw for the command.
        /// </summary>
        public bool ThrowOwnerAsParameter { get; set; }
        /// <summary>
        /// Property to tell the object if the full event details should be available to the
        /// command or not
        /// </summary>
        public bool SendAllData { get; set; }
        /// <summary>
        /// Property to set the owner of the command but only if the binding has not yet
        /// been completed.
        /// </summary>
        public DependencyObject Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                // Each setter calls DoBind, so the first assignment that completes the trio hooks
                // the event, and every later assignment is ignored.
                if (this.BindingComplete)
                {
                    return;
                }
                this.owner = value;
                this.DoBind();
            }
        }
        /// <summary>
        /// Internal event name property. Use only if the binding has not been completed. When set this event
        /// will try to complete the binding process.
        /// </summary>
        private string eventName;
        /// <summary>
        /// Public property to expose the internal event name.
        /// </summary>
        public string EventName
        {
            get
            {
                return this.eventName;
            }
            set
            {
                if (this.BindingComplete)
                {
                    return;
                }
                this.eventName = value;
                this.DoBind();
            }
        }
        /// <summary>
        /// Internal command to be called whenever the event is called via the mapping process.
        /// </summary>
        private ICommand command;
        /// <summary>
        /// Public property to set or access the internal command property above.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return this.command;
            }
            set
            {
                if (this.BindingComplete)
                {
                    return;
                }
                this.command = value;
                this.DoBind();
            }
        }
        /// <summary>
        /// Internal property to hold the command parameter to be sent to the command call
        /// during the mapping process.
        /// </summary>
        private object commandParameter;
        /// <summary>
        /// Public property to set or access the command parameter above.
        /// </summary>
        public object CommandParameter
        {
            get
            {
                return this.commandParameter;
            }
            set
            {
                // There is no BindingComplete guard, so the parameter can be updated after
                // binding.
                this.commandParameter = value;
            }
        }
        /// <summary>
        /// Disposal property to hold and track completion of the dispose call
        /// </summary>
        private bool disposed = false;

        #endregion
        #region Constructors

        /// <summary>
        /// Base constructor for the class
        /// </summary>
        /// <param name="owner">Owner of the event and the mapping when completed</param>
        /// <param name="eventName">Name of the event to be handled and bound</param>
        /// <param name="command">Command to be called when the event is raised</param>
        /// <param name="commandParameter">Parameter to be sent to the command</param>
        public BehaviorBinding(DependencyObject owner, string eventName, ICommand command, object commandParameter)
        {
            this.BindingComplete = false;
            this.ThrowOwnerAsParameter = false;
            // Owner is assigned last, so DoBind is tried with all the values already in place.
            this.Command = command;
            this.CommandParameter = commandParameter;
            this.EventName = eventName;
            this.Owner = owner;
        }
        /// <summary>
        /// Redirect Constructor
        /// </summary>
        /// <param name="owner">Owner of the event and the mapping when completed</param>
        /// <param name="eventName">Name of the event to be handled and bound</param>
        /// <param name="command">Command to be called when the event is raised</param>
        public BehaviorBinding(DependencyObject owner, string eventName, ICommand command) : this(owner, eventName, command, null)
        {

        }
        /// <summary>
        /// Redirect Construtor
        /// </summary>
        /// <param name="owner">Owner of the event and the mapping when completed</param>
        public BehaviorBinding(DependencyObject owner) : this(owner, null, null)
        {
            
        }
        /// <summary>
        /// Redirect Construtor
        /// </summary>
        public BehaviorBinding() : this(null, null, null)
        {
            
        }

        #endregion
    }
}
