using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace Telerik.TestStudio.BaseUI.Common
{
    /// <summary>
    /// A list that tells its views of every change. With UseAsync set (for all lists of one item type), the change
    /// notifications are posted to the dispatcher of the thread that created the list instead of being raised on the
    /// thread that changes it, so a worker can fill the list that a view shows.
    /// </summary>
    public class ObservableList<T> : ObservableCollection<T>
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public static bool UseAsync { get; set; }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (UseAsync)
            {
                _dispatcher.BeginInvoke(new Action(() => base.OnCollectionChanged(e)));
                return;
            }

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Tells the list's views to read all of it again (after its items changed in a way they do not follow, e.g. sorting).
        /// </summary>
        public void Reset()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
