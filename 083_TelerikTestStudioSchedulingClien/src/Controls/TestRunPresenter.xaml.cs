/*
 * A WPF user control whose layout comes from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.WebAii.Core;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Scheduling.ClientMachine.Controls
{
    public partial class TestRunPresenter : UserControl
    {
        private IEController controller;

        public TestRunPresenter()
        {
            // Builds the XAML-defined visual tree; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
