/*
 * Event data that carries one ElementNode, given to the constructor and exposed through Node.
 */
using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    internal class ElementNodeEventArgs : EventArgs
    {
        public ElementNode Node { get; set; }
        public ElementNodeEventArgs(ElementNode node)
        {
            this.Node = node;
        }
    }
}
