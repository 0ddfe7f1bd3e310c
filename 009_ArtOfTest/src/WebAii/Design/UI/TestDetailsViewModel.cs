/*
 * Holds the selected tab of the test-details panel and a lazily created overview model that is
 * refreshed from the explorer's selection. The first read of Overview subscribes to active-project
 * changes. Each change subscribes to the UI project's close event, and on close the handler
 * unsubscribes and resets the overview.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.EventArguments;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.Data.PropertyGrid;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TestDetailsViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        TestDetailsOverviewModel _overview;
        int _selectedTabIndex;

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }

            set
            {
                _selectedTabIndex = value;
                this.OnPropertyChanged("SelectedTabIndex");
            }
        }

        public TestDetailsOverviewModel Overview
        {
            get
            {
                // Because it sits inside the null check, the active-project subscription is made
                // only once per instance.
                if (_overview == null)
                {
                    _overview = new TestDetailsOverviewModel();

                    Orchestrator.Current.ActiveProjectChanged += ActiveProjectChanged;
                }

                return _overview;
            }
        }

        public void UpdateDetails(IList<ProjectViewItemModelBase> selectedItems)
        {
            this.Overview.Update(selectedItems);
        }


        void ActiveProjectChanged(object sender, ArtOfTest.Common.GenericEventArgs<string> e)
        {
            Orchestrator.Current.UIProject.ProjectClosed += ProjectClosed;
        }

        private void ProjectClosed(object sender, ProjectClosedEventArg e)
        {
            Orchestrator.Current.UIProject.ProjectClosed -= ProjectClosed;

            _overview.ResetOverview();
        }

    }
}
