/*
 * Declares an empty event-argument type that adds nothing to EventArgs.
 */
namespace ArtOfTest.WebAii.Design.EventArguments
{
    using System;
    using ArtOfTest.WebAii.Design.ProjectModel;

    internal class ContextMenuEventArgs : EventArgs
    {
    }
}
