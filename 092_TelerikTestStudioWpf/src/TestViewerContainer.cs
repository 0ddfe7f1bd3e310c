using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The older IDE's viewer of a WPF test (012's editor control docks it; declared in no file of the first commit,
    /// written from that caller after the web package's): the test explorer's container (TestExplorerContainer, the steps
    /// with the WPF steps to add, annotation and delay) in a Windows Forms host.
    /// </summary>
    internal class TestViewerContainer : UserControl, ITestViewerContainer
    {
        private readonly TestExplorerContainer _testExplorerContainer = new TestExplorerContainer();

        /// <summary>
        /// Not raised: the steps' changes reach the editor through the test itself.
        /// </summary>
        public event EventHandler TestChanged { add { } remove { } }

        public TestViewerContainer()
        {
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = _testExplorerContainer });
        }

        public void Initialize(Test test)
        {
            _testExplorerContainer.TestExplorerView.Controller.ExecuteCommand(TestExplorerCommands.BindScenario, test);
        }

        /// <summary>
        /// The steps are the one view (index 0).
        /// </summary>
        public int SelectedTabIndex
        {
            get { return 0; }
            set { }
        }

        public ITestExplorerContainer TestExplorerContainer
        {
            get { return _testExplorerContainer; }
        }

        public void ShutDown()
        {
            _testExplorerContainer.TestExplorerView.Controller.ExecuteCommand(TestExplorerCommands.UnBind, null);
        }
    }
}
