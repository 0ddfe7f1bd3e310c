using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    using ArtOfTest.WebAii.Design.ProjectModel;

    /// <summary>
    /// Event args that pass a RunResultNode
    /// </summary>
    public class RunResultNodeEventArgs : EventArgs
    {
        /// <summary>
        /// Held by reference; the internal setter lets code in this assembly substitute another
        /// node.
        /// </summary>
        RunResultNode resultNode;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="resultNode">RunResultNode</param>
        internal RunResultNodeEventArgs(RunResultNode resultNode)
        {       
            // A null node is stored as given.
            this.resultNode = resultNode;
        }

        /// <summary>
        /// Gets or sets the RunResultNode
        /// </summary>
        internal RunResultNode ResultNode
        {
            get
            {
                return resultNode;
            }
            set
            {
                resultNode = value;
            }
        }
    }
}
