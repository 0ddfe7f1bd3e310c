using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    using ArtOfTest.WebAii.Design.ProjectModel;

    /// <summary>
    /// Event args that pass a collection of RunResultNodes
    /// </summary>
    public class ResultsLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// The node list is shared with the caller, not copied, so handlers see the same instance.
        /// </summary>
        List<RunResultNode> _nodes;

        /// <summary>
        /// True if the load did not occur when a run just ran
        /// </summary>
        internal bool IsInitialLoad { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="nodes">The RunResultNodes to be passed</param>
        /// <param name="isInitialLoad">True if the load did not occur when a run just ran</param>
        internal ResultsLoadedEventArgs(List<RunResultNode> nodes, bool isInitialLoad)
        {
            // The list is kept by reference, and a null list is accepted as is.
            _nodes = nodes;
            // Lets handlers tell a first load apart from results that arrive right after a run
            // finishes.
            IsInitialLoad = isInitialLoad;
        }

        /// <summary>
        /// Gets or sets the RunResultNodes
        /// </summary>
        internal List<RunResultNode> RunResultNodes
        {
            get
            {
                return _nodes;
            }
            set
            {
                // The internal setter lets code in this assembly replace the whole list while the
                // event is in flight.
                _nodes = value;
            }
        }
    }
}
