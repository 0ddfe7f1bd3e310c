/*
 * Hosts the script settings page, loading just the tab-control styles before InitializeComponent
 * and binding the given view model as its data context.
 */
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{

    public partial class ScriptView : UserControl
    {
        private UserSettings _tmpSettings;

        public ScriptView(ScriptViewModel dataContext)
        {
            StylesLoader.LoadStylesForNonStandalone(this, StylesLoader.TabControlStyles);
            InitializeComponent();
            DataContext = dataContext;
        }
    }
}
