using System;
using System.Windows;
using System.Windows.Input;
using MVVM.Behaviors.Helpers;

namespace MVVM.Behaviors.Single
{
    /// <summary>
    /// Main class to handle simple event to command bindings that will be used in
    /// many cases
    /// </summary>
    public class EventToCommand
    {
        /// <summary>
        /// Main behavior attached property to be stored in the dependency structure
        /// </summary>
        private static readonly DependencyProperty BehaviorProperty;
        /// <summary>
        /// Attached property of the event name registered to the system
        /// </summary>
        public static readonly DependencyProperty EventNameProperty;
        /// <summary>
        /// Attached property of the command registered to the system
        /// </summary>
        public static readonly DependencyProperty CommandProperty;
        /// <summary>
        /// Attached property of the command parameter registered to the system
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty;
        /// <summary>
        /// Attached property of the throw owner as parameter registered to the system
        /// </summary>
        public static readonly DependencyProperty ThrowOwnerAsParameterProperty;
        /// <summary>
        /// Attached property of the send all data registered to the system
        /// </summary>
        public static readonly DependencyProperty SendAllDataProperty;

        /// <summary>
        /// Internal constructor to allow all dependency property to be registered correctly
        /// </summary>
        static EventToCommand()
        {
            // The binding is registered privately and made on demand, one per target element.
            BehaviorProperty = DependencyProperty.RegisterAttached("Behavior", typeof(BehaviorBinding), typeof(EventToCommand));
            EventNameProperty = DependencyProperty.RegisterAttached("EventName", typeof(string), typeof(EventToCommand), new PropertyMetadata(null, new PropertyChangedCallback(OnEventNameChanged)));
            CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null, new PropertyChangedCallback(OnCommandChanged)));
            CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(EventToCommand), new PropertyMetadata(null, new PropertyChangedCallback(OnCommandParameterChanged)));
            // The default is boxed as a bool, so the nullable getters read false until the
            // property is set.
            ThrowOwnerAsParameterProperty = DependencyProperty.RegisterAttached("ThrowOwnerAsParameter", typeof(bool?), typeof(EventToCommand), new PropertyMetadata(false, new PropertyChangedCallback(OnThrowOwnerAsParameterChanged)));
            SendAllDataProperty = DependencyProperty.RegisterAttached("SendAllData", typeof(bool?), typeof(EventToCommand), new PropertyMetadata(false, new PropertyChangedCallback(OnSendAllDataChanged)));
        }

        #region BehaviorProperty Accessors

        /// <summary>
        /// Getter for a behavior based on the calling target
        /// </summary>
        /// <param name="target">Target to get the behavior</param>
        /// <returns>Behavior bound to the target</returns>
        private static BehaviorBinding GetBehavior(DependencyObject target)
        {
            // Every property callback shares this one binding, so the attached properties can be
            // set in any order.
            var behavior = target.GetValue(BehaviorProperty) as BehaviorBinding;
            if (behavior == null)
            {
                // The target is passed in first, so the owner is already set before the event name
                // or command arrive.
                behavior = new BehaviorBinding(target);
                SetBehavior(target, behavior);
            }
            return behavior;
        }
        /// <summary>
        /// Setter for a behavior based on the calling target
        /// </summary>
        /// <param name="target">Target to set the behavior on</param>
        /// <param name="value">Behavior to be set on the object</param>
        private static void SetBehavior(DependencyObject target, BehaviorBinding value)
        {
            target.SetValue(BehaviorProperty, value);
        }

        #endregion
        #region EventName Accessors

        /// <summary>
        /// Getter accessor for the event name attached property using the DependencyProperty
        /// GetValue method to access internal data
        /// </summary>
        /// <param name="target">The target from which to retreive the value</param>
        /// <returns>The event name as a string</returns>
        public static string GetEventName(DependencyObject target)
        {
            return target.GetValue(EventNameProperty) as string;
        }
        /// <summary>
        /// Setter accessor for the event name attached property using the DependencyProperty
        /// SetValue method to store data internally
        /// </summary>
        /// <param name="target">The target from which to sent the value</param>
        /// <param name="value">The value that needs to be stored internally</param>
        public static void SetEventName(DependencyObject target, string value)
        {
            target.SetValue(EventNameProperty, value);
        }
        /// <summary>
        /// Main code to set the internal event name after specific type checking
        /// </summary>
        /// <param name="target">target to operate on</param>
        /// <param name="e">event information to get the new value from</param>
        private static void OnEventNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var behavior = GetBehavior(target);
            // Once bound, a change here is ignored, and the control stays hooked to the first
            // event.
            behavior.EventName = e.NewValue as string;
        }

        #endregion
        #region Command Accessors

        /// <summary>
        /// Getter accessor for the ICommand attached property using the DependencyProperty
        /// GetValue method to access internal data
        /// </summary>
        /// <param name="target">The target from which to retreive the value</param>
        /// <returns>The command stored on the target</returns>
        public static ICommand GetCommand(DependencyObject target)
        {
            return target.GetValue(CommandProperty) as ICommand;
        }
        /// <summary>
        /// Setter accessor for the ICommand attached property using the DependencyProperty
        /// SetValue method to store data internally
        /// </summary>
        /// <param name="target">The target from which to sent the value</param>
        /// <param name="value">The value that needs to be stored internally</param>
        public static void SetCommand(DependencyObject target, ICommand value)
        {
            target.SetValue(CommandProperty, value);
        }
        /// <summary>
        /// Main code to set the internal ICommand after specific type checking
        /// </summary>
        /// <param name="target">target to operate on</param>
        /// <param name="e">event information to get the new value from</param>
        private static void OnCommandChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var behavior = GetBehavior(target);
            // Like the event name, replacing the command after binding has no effect.
            behavior.Command = e.NewValue as ICommand;
        }

        #endregion
        #region Command Parameter Accessors

        /// <summary>
        /// Getter accessor for the object attached property using the DependencyProperty
        /// GetValue method to access internal data
        /// </summary>
        /// <param name="target">The target from which to retreive the value</param>
        /// <returns>The command parameter stored on the target</returns>
        public static object GetCommandParameter(DependencyObject target)
        {
            return target.GetValue(CommandParameterProperty);
        }
        /// <summary>
        /// Setter accessor for the object attached property using the DependencyProperty
        /// SetValue method to store data internally
        /// </summary>
        /// <param name="target">The target from which to sent the value</param>
        /// <param name="value">The value that needs to be stored internally</param>
        public static void SetCommandParameter(DependencyObject target, object value)
        {
            target.SetValue(CommandParameterProperty, value);
        }
        /// <summary>
        /// Main code to set the internal object after specific type checking
        /// </summary>
        /// <param name="target">target to operate on</param>
        /// <param name="e">event information to get the new value from</param>
        private static void OnCommandParameterChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var behavior = GetBehavior(target);
            // The parameter still takes effect after binding.
            behavior.CommandParameter = e.NewValue;
        }

        #endregion

        #region Throw Owner Parameter Accessors

        /// <summary>
        /// Getter accessor for the bool attached property using the DependencyProperty
        /// GetValue method to access internal data
        /// </summary>
        /// <param name="target">The target from which to retreive the value</param>
        /// <returns>The throw owner as parameter flag stored on the target</returns>
        public static bool? GetThrowOwnerAsParameter(DependencyObject target)
        {
            return target.GetValue(ThrowOwnerAsParameterProperty) as bool?;
        }
        /// <summary>
        /// Setter accessor for the bool attached property using the DependencyProperty
        /// SetValue method to store data internally
        /// </summary>
        /// <param name="target">The target from which to sent the value</param>
        /// <param name="value">The value that needs to be stored internally</param>
        public static void SetThrowOwnerAsParameter(DependencyObject target, bool? value)
        {
            target.SetValue(ThrowOwnerAsParameterProperty, value);
        }
        /// <summary>
        /// Main code to set the internal bool after specific type checking
        /// </summary>
        /// <param name="target">target to operate on</param>
        /// <param name="e">event information to get the new value from</param>
        private static void OnThrowOwnerAsParameterChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var behavior = GetBehavior(target);
            bool? newThrowValue = e.NewValue as bool?;
            // A null value leaves the earlier flag in place.
            if (newThrowValue.HasValue)
            {
                behavior.ThrowOwnerAsParameter = newThrowValue.Value;
            }
        }

        #endregion
        #region Send All Data Accessors

        /// <summary>
        /// Getter accessor for the bool attached property using the DependencyProperty
        /// GetValue method to access internal data
        /// </summary>
        /// <param name="target">The target from which to retreive the value</param>
        /// <returns>The send all data flag stored on the target</returns>
        public static bool? GetSendAllData(DependencyObject target)
        {
            return target.GetValue(SendAllDataProperty) as bool?;
        }
        /// <summary>
        /// Setter accessor for the bool attached property using the DependencyProperty
        /// SetValue method to store data internally
        /// </summary>
        /// <param name="target">The target from which to sent the value</param>
        /// <param name="value">The value that needs to be stored internally</param>
        public static void SetSendAllData(DependencyObject target, bool? value)
        {
            target.SetValue(SendAllDataProperty, value);
        }
        /// <summary>
        /// Main code to set the internal send all data after specific type checking
        /// </summary>
        /// <param name="target">target to operate on</param>
        /// <param name="e">event information to get the new value from</param>
        private static void OnSendAllDataChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var behavior = GetBehavior(target);
            bool? newValue = e.NewValue as bool?;
            // A null value leaves the earlier flag in place.
            if (newValue.HasValue)
            {
                behavior.SendAllData = newValue.Value;
            }
        }

        #endregion
    }
}
