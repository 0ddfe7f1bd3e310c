/*
 * Shows recent test-run results in a list box and keeps that list in step with host events. A load
 * replaces the list with the latest ten, a new run is inserted at the top, and a deletion removes
 * the matching entry. Closing the project empties the list. Add and delete events may arrive off
 * the UI thread, so they are marshalled to the dispatcher. Selecting or focusing the list reports
 * the chosen result through ItemSelected, and a double-click switches the host to the results
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class ResultsPane : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Limits only the initial load; results added later are inserted without a cap.
        /// </summary>
        private const int LATEST_RESULTS_COUNT = 10;

        private ObservableCollection<ResultsPaneItem> resultItems = new ObservableCollection<ResultsPaneItem>();
        private StandaloneHost host;

        #region ctor

        public ResultsPane(StandaloneHost host)
        {
            InitializeComponent();

            this.host = host;
            // Binds the list box directly to the observable collection, so each Add, Insert or
            // Remove shows up without a reset.
            lbResults.DataContext = resultItems;

            // The constructor subscribes to the host's events and does not unsubscribe.
            this.host.ProjectClosed += _host_ProjectClosed;
            this.host.ResultsLoaded += host_ResultsLoaded;
            this.host.RunResultAdded += host_RunResultAdded;
            this.host.RunResultDeleted += host_RunResultDeleted;
        }

        #endregion

        #region Properties

        internal ObservableCollection<ResultsPaneItem> ResultItems
        {
            get { return resultItems; }
        }

        /// <summary>
        /// Maps the list selection back to its run-result node. It returns null when nothing is
        /// selected or the selected entry is not a ResultsPaneItem.
        /// </summary>
        private RunResultNode SelectedItem
        {
            get
            {
                ResultsPaneItem item = lbResults.SelectedItem as ResultsPaneItem;
                return item == null ? null : item.RunResultNode;
            }
        }

        #endregion

        #region Public Methods

        public void ClearSelection()
        {
            lbResults.SelectedItem = null;
        }

        #endregion

        #region Private Methods

        private void _host_ProjectClosed(object sender, ProjectClosedEventArg e)
        {
            resultItems.Clear();
            OnPropertyChanged("ResultItems");
        }

        private void host_ResultsLoaded(object sender, RunResultNodeCollectionEventArgs e)
        {
            resultItems.Clear();

            // Reverses the order that GetEndTimeOrderedResults returns and keeps the first ten of
            // it. With 25 results, the last 10 of that ordering are shown, last one first.
            var orderedResults = ResultsFolderNode.GetEndTimeOrderedResults(e.RunResultNodes).Reverse();
            IEnumerator<RunResultNode> resultEnumerator = orderedResults.GetEnumerator();
            // i > 0 is tested before MoveNext, so no eleventh element is pulled. With only 3
            // results, the loop ends after 3.
            for (int i = LATEST_RESULTS_COUNT; i > 0 && resultEnumerator.MoveNext(); i--)
            {
                resultItems.Add(new ResultsPaneItem(resultEnumerator.Current));
            }
        }

        private void host_RunResultAdded(object sender, RunResultNodeEventArgs e)
        {
            // The collection is bound to the list box, so it is changed only on the UI thread.
            // Off-thread events are queued asynchronously with BeginInvoke rather than run in
            // place.
            if (this.CheckAccess())
            {
                AddLatestResult(e.ResultNode);
                return;
            }

            this.Dispatcher.BeginInvoke(
                (Action)(() => { AddLatestResult(e.ResultNode); }));
        }

        private void host_RunResultDeleted(object sender, RunResultNodeEventArgs e)
        {
            if (this.CheckAccess())
            {
                RemoveResult(e.ResultNode);
                return;
            }

            this.Dispatcher.BeginInvoke(
                (Action)(() => { RemoveResult(e.ResultNode); }));
        }

        private void AddLatestResult(RunResultNode resultNode)
        {
            // Index 0 keeps the newest run at the top.
            resultItems.Insert(0, new ResultsPaneItem(resultNode));
            OnPropertyChanged("ResultItems");
        }

        private void RemoveResult(RunResultNode resultNode)
        {
            // Matches on display name against FriendlyName and stops at the first hit. If nothing
            // matches, Remove(null) removes nothing.
            ResultsPaneItem selectedItem = null;
            foreach (ResultsPaneItem item in resultItems)
            {
                if (item.Name.Equals(resultNode.FriendlyName))
                {
                    selectedItem = item;
                    break;
                }
            }

            resultItems.Remove(selectedItem);
            // The node is removed from the project's result list even when no list entry matched.
            Orchestrator.Current.Project.RootNode.Results.ResultNodes.Remove(resultNode);
            OnPropertyChanged("ResultItems");
        }

        #endregion

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Delegates

        internal event EventHandler<FileOMEventArgs> ItemSelected;

        #endregion

        #region Fire Events

        private void FireItemSelected(FileBasedNode node)
        {
            var handler = this.ItemSelected;
            if (handler != null)
                handler(this, new FileOMEventArgs(node));
        }

        #endregion

        /// <summary>
        /// Focus and selection changes both raise ItemSelected, so the same node can be reported
        /// more than once.
        /// </summary>
        private void lbResults_GotFocus(object sender, RoutedEventArgs e)
        {
            var node = SelectedItem;
            if (node != null)
            {
                FireItemSelected(node);
            }
        }

        private void lbResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var node = SelectedItem;
            if (node != null)
            {
                FireItemSelected(node);
            }
        }

        private void lbResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var node = SelectedItem;
            if (node != null)
            {
                // The host switches to the Results context before the double-click is reported.
                host.UIInteraction.SwitchUIContext(UIWindowsContext.Results);
                host.FireProjectRunResultDoubleClicked(node);
            }
        }
    }
}
