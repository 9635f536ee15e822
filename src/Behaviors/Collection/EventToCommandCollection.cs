using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using MVVM.Behaviors.Helpers;

namespace MVVM.Behaviors.Collection
{
    /// <summary>
    /// Class for handling multiple events to command bindings in the same object. This class is
    /// to be used with the CollectionItem class in order to work properly.
    /// </summary>
    public class EventToCommandCollection
    {
        /// <summary>
        /// Registered property for the internal collection being used to map the events to commands
        /// </summary>
        public static readonly DependencyProperty ItemsProperty;

        /// <summary>
        /// Internal constructor wrapper to ensure that the appropriate errors do not show
        /// </summary>
        static EventToCommandCollection()
        {
            // The registered name "ItemsInternal" does not match the GetItems and SetItems
            // accessors, so XAML reaches the collection only through GetItems, which makes it on
            // demand.
            ItemsProperty = DependencyProperty.RegisterAttached("ItemsInternal", typeof(EventToCommandCollectionWrapper), typeof(EventToCommandCollection));
        }
        /// <summary>
        /// Accessor to gain access to the collection property of the focused target
        /// </summary>
        /// <param name="target">Target to be have the collection property strapped from its properties</param>
        /// <returns>A collection wrapper class that holds all the information about the mapping for the object</returns>
        public static EventToCommandCollectionWrapper GetItems(DependencyObject target)
        {
            // The wrapper is created on first read, so XAML that adds items through the getter
            // always finds a collection tied to this target.
            var value = target.GetValue(EventToCommandCollection.ItemsProperty)
                                                           as EventToCommandCollectionWrapper;
            if (value == null)
            {
                value = new EventToCommandCollectionWrapper(target);
                // The handler must be attached before any items are added, or those items would
                // never get an owner.
                SetItems(target, value);
            }
            return value;
        }
        /// <summary>
        /// Explicitly sets the values for the collection mapping of events to commands based
        /// on the target provided. Most code where this is used will not call based on the
        /// expectation that the accessor has already setup the null value. Code where there
        /// was no current collection created must call this property.
        /// </summary>
        /// <param name="target">Target to set the collection properties on</param>
        /// <param name="value">Value that holds all the event to command mapping information</param>
        public static void SetItems(DependencyObject target, EventToCommandCollectionWrapper value)
        {
            // Each call subscribes the handler again, so setting the same wrapper twice makes
            // every change reach the handler twice.
            INotifyCollectionChanged eventValue = (INotifyCollectionChanged)value;
            eventValue.CollectionChanged += new NotifyCollectionChangedEventHandler
                                              (EventToCommandCollectionPropertyChanged);
            // The value is stored as the base interface type, and it is read back by casting to
            // the wrapper type.
            target.SetValue(EventToCommandCollection.ItemsProperty, eventValue);
        }
        /// <summary>
        /// Handler to the collection items property that will modify owners and set other
        /// properties based on the collection manipulations that are happening.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void EventToCommandCollectionPropertyChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Owner comes from the wrapper, not from sender's place in the tree, so items bind to
            // the control given to the wrapper's constructor.
            var collection = sender as EventToCommandCollectionWrapper;
            switch (e.Action)
            {
                #region Add

                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        // The cast in foreach throws InvalidCastException if an item is not a
                        // CollectionItem.
                        foreach (CollectionItem item in e.NewItems)
                        {
                            item.SetOwner(collection.Owner);
                        }
                    }
                    break;

                #endregion

                #region Remove

                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems != null)
                    {
                        foreach (CollectionItem item in e.OldItems)
                        {
                            // Dispose detaches the event handler, and without it a removed item
                            // would go on firing its command.
                            item.Behavior.Dispose();
                        }
                    }
                    break;

                #endregion

                #region Replace

                case NotifyCollectionChangedAction.Replace:
                    if (e.NewItems != null)
                    {
                        foreach (CollectionItem item in e.NewItems)
                        {
                            item.SetOwner(collection.Owner);
                        }
                    }
                    if (e.OldItems != null)
                    {
                        foreach (CollectionItem item in e.OldItems)
                        {
                            item.Behavior.Dispose();
                        }
                    }
                    break;

                #endregion

                #region Reset

                case NotifyCollectionChangedAction.Reset:
                    // Clear raises Reset with OldItems set to null, so the items held before the
                    // change are the ones that were cleared.
                    foreach (CollectionItem item in e.OldItems ?? collection.LastItems)
                    {
                        item.Behavior.Dispose();
                    }
                    break;

                #endregion
            }
            collection.LastItems = new List<CollectionItem>(collection);
        }
    }
}
