using System.Windows;
using System.Windows.Input;
using MVVM.Behaviors.Helpers;

namespace MVVM.Behaviors.Collection
{
    /// <summary>
    /// Mapping class for inserting multiple binding possibility to an object. Classes using
    /// this class when defining the mapping of events to commands should use the Collection
    /// version and not the single version or a memory leak may occur
    /// </summary>
    public class CollectionItem : Freezable
    {
        /// <summary>
        /// Registered property for the Owner property
        /// </summary>
        private static readonly DependencyProperty OwnerProperty;
        /// <summary>
        /// Registered property for the EventName property
        /// </summary>
        public static readonly DependencyProperty EventNameProperty;
        /// <summary>
        /// Registered property for the Command property
        /// </summary>
        public static readonly DependencyProperty CommandProperty;
        /// <summary>
        /// Registered property for the CommandParamter property
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty;
        /// <summary>
        /// Registered property for the ThrowOwnerAsParameter property
        /// </summary>
        public static readonly DependencyProperty ThrowOwnerAsParameterProperty;
        /// <summary>
        /// Registered property for the SendAllData property
        /// </summary>
        public static readonly DependencyProperty SendAllDataProperty;

        /// <summary>
        /// Behavior object to be managed and used to define the level of binding needed
        /// </summary>
        private BehaviorBinding behavior;

        /// <summary>
        /// Important code to run at initial constructor to avoid exceptions
        /// </summary>
        static CollectionItem()
        {
            // EventName, Command and Owner each call back into the binding, and the binding only
            // hooks the event once all three are non-null, whatever the order they arrive in.
            EventNameProperty = DependencyProperty.Register("EventName", typeof(string), typeof(CollectionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnEventNamePropertyChanged)));
            CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CollectionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnCommandPropertyChanged)));
            CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(CollectionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnCommandParameterPropertyChanged)));
            // Owner is registered privately, so only SetOwner can set it, and it is set when the
            // item joins a wrapper collection.
            OwnerProperty = DependencyProperty.Register("Owner", typeof(DependencyObject), typeof(CollectionItem), new PropertyMetadata(null, new PropertyChangedCallback(OnOwnerPropertyChanged)));
            // The default false is boxed as a bool, so the nullable getter reads false until the
            // property is set.
            ThrowOwnerAsParameterProperty = DependencyProperty.Register("ThrowOwnerAsParameter", typeof(bool?), typeof(CollectionItem), new PropertyMetadata(false, new PropertyChangedCallback(OnThrowOwnerAsParameterPropertyChanged)));
            // The default false matches BehaviorBinding, where SendAllData starts out false.
            SendAllDataProperty = DependencyProperty.Register("SendAllData", typeof(bool?), typeof(CollectionItem), new PropertyMetadata(false, new PropertyChangedCallback(OnSendAllDataChanged)));
        }

        /// <summary>
        /// Owner of the collection item that holds all the collection information about the
        /// current binding for the event handling
        /// </summary>
        private DependencyObject Owner
        {
            // A null result means the item has not yet joined a collection that has an owner.
            get { return this.GetValue(OwnerProperty) as DependencyObject; }
            set { this.SetValue(OwnerProperty, value); }
        }
        /// <summary>
        /// Property question to implement the proper type checking for changing of the objects internal
        /// owner property.
        /// </summary>
        /// <param name="target">Target being set to the latest change</param>
        /// <param name="e">Information about the current event being handled</param>
        private static void OnOwnerPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var itemTarget = target as CollectionItem;
            // Once the binding is complete, setting the owner again is ignored, so moving an item
            // to another control does not rebind it.
            itemTarget.Behavior.Owner = e.NewValue as DependencyObject;
        }
        /// <summary>
        /// Explicit call to change the owner based on an expected call from the
        /// attached property collection that holds the mappings for the event to command
        /// information being handled.
        /// </summary>
        /// <param name="owner">Owner element or object that is the target for binding</param>
        internal void SetOwner(DependencyObject owner)
        {
            // This is called from the collection-changed handler for added or replaced items.
            this.Owner = owner;
        }
        /// <summary>
        /// Property needed to implement the behavioral functions of mapping the events
        /// and commands.
        /// </summary>
        internal BehaviorBinding Behavior
        {
            // The binding is made lazily, because any property callback can be the first to touch
            // it, and they may arrive in any order.
            get
            {
                if (this.behavior == null)
                {
                    this.behavior = new BehaviorBinding();
                }
                return this.behavior;
            }
        }
        /// <summary>
        /// Property of the string name of the event we are trying to bind to the command
        /// </summary>
        public string EventName
        {
            get { return this.GetValue(EventNameProperty) as string; }
            set { this.SetValue(EventNameProperty, value); }
        }
        /// <summary>
        /// Property question to implement the proper type checking for changing of the objects internal
        /// event name property.
        /// </summary>
        /// <param name="target">Target being set to the latest change</param>
        /// <param name="e">Information about the current event being handled</param>
        private static void OnEventNamePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var itemTarget = target as CollectionItem;
            // A name that does not match a public instance event on the owner throws when the bind
            // is attempted.
            itemTarget.Behavior.EventName = e.NewValue as string;
        }
        /// <summary>
        /// Property of the command we are trying to bind the event to
        /// </summary>
        public ICommand Command
        {
            get { return this.GetValue(CommandProperty) as ICommand; }
            set { this.SetValue(CommandProperty, value); }
        }
        /// <summary>
        /// Property question to implement the proper type checking for changing of the objects internal
        /// command property.
        /// </summary>
        /// <param name="target">Target being set to the latest change</param>
        /// <param name="e">Information about the current event being handled</param>
        private static void OnCommandPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var itemTarget = target as CollectionItem;
            // A null command leaves the binding incomplete, and no event is hooked.
            itemTarget.Behavior.Command = e.NewValue as ICommand;
        }
        /// <summary>
        /// Property of the parameter to be passed to the object during the event trigger
        /// </summary>
        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }
        /// <summary>
        /// Property question to implement the proper type checking for changing of the objects internal
        /// command parameter property.
        /// </summary>
        /// <param name="target">Target being set to the latest change</param>
        /// <param name="e">Information about the current event being handled</param>
        private static void OnCommandParameterPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            CollectionItem itemTarget = target as CollectionItem;
            // The parameter can still change after binding, unlike the event name, command and
            // owner.
            itemTarget.Behavior.CommandParameter = e.NewValue;
        }
        /// <summary>
        /// Property to decide whether or not to override the Command parameter as the owner of the events
        /// causing the trigger
        /// </summary>
        public bool? ThrowOwnerAsParameter
        {
            get { return this.GetValue(ThrowOwnerAsParameterProperty) as bool?; }
            set { this.SetValue(ThrowOwnerAsParameterProperty, value); }
        }
        /// <summary>
        /// Property question to implement the proper type checking for changing of the objects internal
        /// throw owner as parameter property.
        /// </summary>
        /// <param name="target">Target being set to the latest change</param>
        /// <param name="e">Information about the current event being handled</param>
        private static void OnThrowOwnerAsParameterPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            CollectionItem itemTarget = target as CollectionItem;
            bool? newThrow = e.NewValue as bool?;
            // Setting the property to null leaves the binding's last value in place.
            if (newThrow.HasValue)
            {
                // When true, the owner control is sent in place of CommandParameter, and this wins
                // over SendAllData.
                itemTarget.Behavior.ThrowOwnerAsParameter = newThrow.Value;
            }
        }
        /// <summary>
        /// Property to decide whether or not to send the current objects event data
        /// as is (false) or as a wrapper (true)
        /// </summary>
        public bool? SendAllData
        {
            get { return this.GetValue(SendAllDataProperty) as bool?; }
            set { this.SetValue(SendAllDataProperty, value); }
        }
        /// <summary>
        /// Accessor from the collection wrapper to set the current parameter automatically
        /// </summary>
        /// <param name="target">Target being set to the latest change</param>
        /// <param name="e">Information about the current event being handled</param>
        private static void OnSendAllDataChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            CollectionItem itemTarget = target as CollectionItem;
            bool? newSend = e.NewValue as bool?;
            // Setting the property to null leaves the previous flag as it was.
            if (newSend.HasValue)
            {
                itemTarget.Behavior.SendAllData = newSend.Value;    
            }
        }

        #region Overrides
        /// <summary>
        /// Creates a new empty collection item as required by the freezable infrastructure
        /// </summary>
        /// <returns>A new collection item</returns>
        protected override System.Windows.Freezable CreateInstanceCore()
        {
            // The Freezable clone support uses this, and the new instance gets its own binding
            // when it is first used.
            return new CollectionItem();
        }

        #endregion
    }
}
