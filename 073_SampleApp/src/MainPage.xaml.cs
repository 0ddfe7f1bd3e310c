/*
 * Page whose button click loads the navigator tree through a controller that is created once with
 * the page, then makes another element visible.
 */
using System.Windows;
using System.Windows.Controls;
using SampleApp.Controller;
using SampleApp.models;
using Telerik.Windows.Controls;

namespace SampleApp
{
    public partial class MainPage : UserControl
    {
        private readonly NavigatorModelController _model;
        public MainPage()
        {
            InitializeComponent();
            _model = new NavigatorModelController();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each click reparses the resource and replaces ItemsSource, so any earlier expansion
            // state is discarded.
            _model.LoadNavigator(MainNavigatorTree);
            TestBlock.Visibility = Visibility.Visible;
        }
    }
}
