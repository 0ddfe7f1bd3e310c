using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Event args for a node of the project's file object model (a test, a folder, a run result) that a pane
    /// selected; the IDE shows the node's properties.
    /// </summary>
    public class FileOMEventArgs : EventArgs
    {
        public FileOMEventArgs(FileBasedNode node)
        {
            this.Node = node;
        }

        public FileBasedNode Node { get; private set; }
    }
}
