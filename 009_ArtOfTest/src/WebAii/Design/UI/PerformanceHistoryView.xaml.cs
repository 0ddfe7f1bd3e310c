/*
 * Shows a grid of saved performance profiles sorted newest first, keeps that sort across view
 * model swaps, and turns clicks in its rows into actions on the parent PerformanceMainViewModel or
 * the enclosing PerformanceMainView. Each row handler climbs from the clicked element to a
 * FrameworkElement whose DataContext is the row's PerformanceProfileMetadataViewModel. It then
 * loads, benchmarks or deletes that profile. The log link opens the view model's last profile log
 * in a modal text viewer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestingFramework.Wpf;
using Telerik.Windows.Data;
using Telerik.TestingFramework.Extensions;
using ArtOfTest.Common.Design.UI;
using ModalWindow = ArtOfTest.Common.Design.UI.ModalWindow;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class PerformanceHistoryView : UserControl
    {
        const int MaxProfilesVisibleInChart = 10;

        public PerformanceHistoryView()
        {
            InitializeComponent();

            // Seeds the saved sort with the timestamp column in descending order, so the newest
            // profiles show first once the DataContext handler copies this list into the grid.
            _sortDescriptors.Add( 
                new Telerik.Windows.Controls.GridView.ColumnSortDescriptor() { Column = _timestampColumn, SortDirection = System.ComponentModel.ListSortDirection.Descending } );

            // Watches DataContext changes so the grid's sort can be saved or restored on each swap
            // of the view model.
            System.ComponentModel.DependencyPropertyDescriptor.FromProperty( FrameworkElement.DataContextProperty , typeof( FrameworkElement ) )
                    .AddValueChanged( this, new EventHandler( FrameworkElement_DataContextChanged ) );
        }

        internal PerformanceMainViewModel ViewModel
        {
            get { return DataContext as PerformanceMainViewModel; }
        }

        public PerformanceMainView MainViewParent
        {
            get { return WpfExtensions.FindVisualParent<PerformanceMainView>( this, true ); }
        }

        ObservableCollection<Telerik.Windows.Data.ISortDescriptor> _sortDescriptors = new ObservableCollection<Telerik.Windows.Data.ISortDescriptor>();
        /// <summary>
        /// Sorting survives a view model swap: when the DataContext is cleared, the grid's current
        /// descriptors are copied aside, and when a PerformanceMainViewModel is set they are put
        /// back, replacing whatever the grid held. A DataContext of any other type counts as null
        /// here, because the ViewModel property casts with as.
        /// </summary>
        protected void FrameworkElement_DataContextChanged( Object sender, EventArgs e )
        {
            if( this.ViewModel != null )
            {
                _grid.SortDescriptors.Clear();
                _grid.SortDescriptors.AddRange(_sortDescriptors.ToList());
            }
            else
            {
                _sortDescriptors.Clear();
                _sortDescriptors.AddRange( _grid.SortDescriptors );
            }
        }
        
        private void TestDescriptionHyperlink_Click( object sender, RoutedEventArgs e )
        {
            var profileMetadataViewModel = WpfExtensions.FindLogicalParent<FrameworkElement>( sender as Hyperlink, true ).DataContext as PerformanceProfileMetadataViewModel;
            if( profileMetadataViewModel == null ) return;

            // Executed on UI thread, no need to invoke
            this.MainViewParent.LoadProfilerResult( profileMetadataViewModel.FilePath, false, profileMetadataViewModel.ResultsFile );
            
            // Runs after the load, so the user lands on the steps view of the profile just opened.
            this.MainViewParent._mainContentSelector.SelectedItem = this.MainViewParent._stepsContent;
        }

        private void IsBenchmark_MouseUp( object sender, MouseButtonEventArgs e )
        {
            var profileMetadataViewModel = WpfExtensions.FindLogicalParent<FrameworkElement>( sender as DependencyObject, true ).DataContext as PerformanceProfileMetadataViewModel;

            this.ViewModel.BenchmarkProfile = profileMetadataViewModel;
        }

        private void _deleteButton_Click(object sender, RoutedEventArgs e)
        {
            var profileMetadataViewModel = WpfExtensions.FindLogicalParent<FrameworkElement>(sender as DependencyObject, true).DataContext as PerformanceProfileMetadataViewModel;

            this.ViewModel.DeleteProfile(profileMetadataViewModel);
        }



        private void OnLogHyperLinkClick(object sender, RoutedEventArgs e)
        {
            // Opens the view model's LastProfileLog in an 800 by 600 modal window titled Test Log.
            ModalWindow.Show(new TextViewer2(ViewModel.LastProfileLog, "Test Log", false), 800, 600);
        }
    }
}
