using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    /// <summary>
    /// Enhanced ObservableCollection.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        //http://support.microsoft.com/default.aspx/kb/979728
        private readonly object _threadsafelock = new object();

        #region Constructors

        /// <summary>
        /// This constructor does not enable collection synchronization; only the one taking a
        /// collection does.
        /// </summary>
        public ObservableCollectionEx()
        {
        }


        /// <summary>
        /// Initializes a new instance of the ObservableCollectionEx(Of T) class that contains elements copied from the specified collection.
        /// </summary>
        /// <param name="collection">collection: The collection from which the elements are copied.</param>
        /// <exception cref="System.ArgumentNullException">The collection parameter cannot be null.</exception>
        public ObservableCollectionEx(IEnumerable<T> collection) : base(collection)
        {
            //http://support.microsoft.com/default.aspx/kb/979728
            BindingOperations.EnableCollectionSynchronization(this, _threadsafelock);
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Clears the items currently in the collection and replaces them with the elements of the specified collection. 
        /// If null is passed, the collection gets cleared.
        /// </summary>
        /// <param name="collection"></param>
        public void ReplaceRange(IEnumerable<T> collection)
        {
            // Items is changed directly so no per-item events fire; one Reset is raised at the end
            // instead.
            lock (_threadsafelock)
            {
                Items.Clear();
                if (collection != null)
                {
                    ((List<T>)Items).AddRange(collection);
                }

                ProcessCollectionChanged();
            }
        }
        /// <summary>
        /// Removes the elements of the specified collection from the ObservableCollectionEx(Of T).
        /// </summary>
        /// <param name="collection">The collection to remove</param>
        public void RemoveRange(IEnumerable<T> collection)
        {
            //http://support.microsoft.com/default.aspx/kb/979728
            //http://support.microsoft.com/default.aspx/kb/979728

            lock (_threadsafelock)
            {
                if (collection != null)
                {
                    // Each item removes only its first equal entry; duplicates need to be listed
                    // again.
                    foreach (var item in collection)
                    {
                        Items.Remove(item);
                    }
                }


                // Raised even when nothing was removed or the collection is null.
                ProcessCollectionChanged();
            }
        }
        /// <summary>
        /// Adds the elements of the specified collection to the end of the ObservableCollectionEx(Of T).
        /// </summary>
        /// <param name="collection">collection The collection to add; nothing happens if it is null</param>
        public void AddRange(IEnumerable<T> collection)
        {
            //http://support.microsoft.com/default.aspx/kb/979728
            //http://support.microsoft.com/default.aspx/kb/979728
            if (collection == null)
            {
                return;
            }

            lock (_threadsafelock)
            {
                ((List<T>)Items).AddRange(collection);


                ProcessCollectionChanged();
            }
        }


        /// <summary>
        /// Replace's an item
        /// </summary>
        /// <param name="match">specifies what to replace</param>
        /// <param name="newItem">The new item</param>
        /// <param name="isUniqueKeyMatch">specifies whether match will return a unique object or multiple. Performance: SingleOrDefault is a little bit slower, since it checks for uniqueness.</param>
        public void ReplaceItem(Func<T, bool> match, T newItem, bool isUniqueKeyMatch = true)
        {
            lock (_threadsafelock)
            {
                // With isUniqueKeyMatch, more than one match throws InvalidOperationException. A
                // match that is a default value type, such as 0, is treated as not found.
                var replace = isUniqueKeyMatch ? Items.SingleOrDefault(match) : Items.FirstOrDefault(match);

                if (replace != null)
                {
                    var index = Items.IndexOf(replace);
                    // SetItem raises a Replace notification for that single index.
                    SetItem(index, newItem);
                }
            }       
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Invokes all needed notification events
        /// </summary>
        private void ProcessCollectionChanged()
        {
            //http://support.microsoft.com/default.aspx/kb/979728
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            // "Item[]" is the indexer name WPF bindings listen for.
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        /// <summary>
        /// Force notification
        /// </summary>
        public void Refresh()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        #endregion
    }
}
