using System;
using System.Collections.Generic;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Event arguments for when tree view nodes request to add to the project element list
    /// </summary>
    public class TreeViewNodeAddToProjectElementsEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="elementIds">The tree view nodes that should be added, by the element identifier name</param>
        /// <param name="onSuccessCallback">Callback method when elements are finished being added</param>
        public TreeViewNodeAddToProjectElementsEventArgs(List<ITargetElement> elementIds, Action onSuccessCallback)
        {
            // The list reference is stored as given, so changes the caller makes to it later are
            // visible to handlers.
            this.SelectedNodes = elementIds;
            // May be null; handlers should check it before invoking it once the elements have been
            // added.
            this.OnSuccessCallback = onSuccessCallback;
        }

        /// <summary>
        /// Element ids
        /// </summary>
        public List<ITargetElement> SelectedNodes { get; private set; }

        /// <summary>
        /// Callback method when elements are added
        /// </summary>
        public Action OnSuccessCallback { get; private set; }
    }
}
