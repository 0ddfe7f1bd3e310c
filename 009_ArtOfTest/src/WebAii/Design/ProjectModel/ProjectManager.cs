/*
 * Declares an internal ProjectManager class that has no fields, properties or methods.
 */
namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.Windows.Forms;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.CodeGeneration;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.UI;
    using ArtOfTest.WebAii.Design.UI.ElementExplorer;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design.ProjectModel.Elements;

    internal class ProjectManager
    {
    }
}
