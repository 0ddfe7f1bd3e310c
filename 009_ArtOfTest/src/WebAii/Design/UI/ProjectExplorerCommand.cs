/*
 * Project explorer commands; None is explicitly 0, so a default value means no command.
 */
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Xml.Serialization;


namespace ArtOfTest.WebAii.Design.UI
{
    internal enum ProjectExplorerCommand
    {
        None = 0,
        OpenBindProjectToSourceControlWindow,
    }
}
