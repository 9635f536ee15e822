using System.Collections.Generic;
using System.Windows;
using MVVM.Behaviors.Collection;

namespace MVVM.Behaviors.Helpers
{
    /// <summary>
    /// Internal useage for the events to command collection necessary to have a full object
    /// defined for the collections to be used properly as a collection instead of the attached
    /// property method call.
    /// </summary>
    public class EventToCommandCollectionWrapper : FreezableCollection<CollectionItem>
    {
        /// <summary>
        /// Owner property of the collection to allow the item to be provided an owner and a name
        /// </summary>
        public DependencyObject Owner { get; private set; }
        /// <summary>
        /// Items as they stood after the last change, so that a Reset, which names no old items,
        /// can still release the items it cleared
        /// </summary>
        internal List<CollectionItem> LastItems { get; set; }
        /// <summary>
        /// Main constructor that allows the object to be defined to the collection owner
        /// </summary>
        /// <param name="owner">Owner of the collection item</param>
        public EventToCommandCollectionWrapper(DependencyObject owner)
        {
            // The owner is fixed at construction, and every item added later is bound to it.
            this.Owner = owner;
            this.LastItems = new List<CollectionItem>();
        }

    }
}
