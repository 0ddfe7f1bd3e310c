/*
 * Code-behind for a panel of binding options. It loads its theme styles and builds its XAML
 * content. It also makes pressing the mouse on an option's text box mark that option as the
 * selected one on its parent model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class DataBindingHierarchicalPanel : UserControl
    {
        #region Constructors

        /// <summary>
        /// The style dictionaries are loaded before InitializeComponent, so they are in place when
        /// the XAML elements are created.
        /// </summary>
        public DataBindingHierarchicalPanel()
        { 
            StylesLoader.LoadStylesForNonStandalone(this,
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            
            InitializeComponent();
        }

        #endregion

        #region Event Handlers
        
        /// <summary>
        /// PreviewMouseDown tunnels, so it fires before the text box handles the press. The
        /// selection therefore moves to the clicked option even when the box takes focus. Elements
        /// whose DataContext is not a BindingOption are ignored.
        /// </summary>
        private void RadWatermarkTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (((FrameworkElement)sender).DataContext is BindingOption bindingOption)
            {
                (bindingOption.Parent as DataBindingHierarchicalPanelPropertyModel).SelectedOption = bindingOption;
            }
        }

        #endregion
    }
}
