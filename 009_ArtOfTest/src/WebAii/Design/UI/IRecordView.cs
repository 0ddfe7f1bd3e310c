using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// View used while recording into a test.
    /// </summary>
    public interface IRecordView
    {
        IUIProject Host { get; }

        /// <summary>
        /// The panel that shows the test's steps, storyboard or data; its header names the view and the test.
        /// </summary>
        Telerik.Windows.Controls.RadTileViewItem Container { get; }

        /// <summary>
        /// The property grid of the selected step.
        /// </summary>
        System.Windows.Forms.PropertyGrid PropertyGrid { get; }

        /// <summary>
        /// Loads the recording commands that fit the given test type.
        /// </summary>
        void SwitchPackage(TestType testType);

        void UpdateContent(object content);

        TestBase SelectedTest { get; set; }

        /// <summary>
        /// When true the test type package commands are not shown.
        /// </summary>
        bool SuppressTestPackageCommands { get;set; }
        
        /// <summary>
        /// Reports whether any elements have unsaved changes.
        /// </summary>
        bool HasDirtyElements();
    }
}
