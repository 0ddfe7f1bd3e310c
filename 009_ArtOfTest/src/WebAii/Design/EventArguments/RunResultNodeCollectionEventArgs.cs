/*
 * Carries an observable collection of RunResultNode items as event data. Both the constructor and
 * the property are internal, so only this assembly can create it or read and replace the
 * collection.
 */
using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    public class RunResultNodeCollectionEventArgs : EventArgs
    {
        #region Members
        System.Collections.ObjectModel.ObservableCollection<RunResultNode> nodes;
        #endregion

        #region Constructor
        internal RunResultNodeCollectionEventArgs(System.Collections.ObjectModel.ObservableCollection<RunResultNode> nodes)
        {
            // Keeps the reference, so handlers see later changes made to the same collection.
            this.nodes = nodes;
        }
        #endregion

        #region Properties
        internal System.Collections.ObjectModel.ObservableCollection<RunResultNode> RunResultNodes
        {
            get { return nodes; }
            set { nodes = value; }
        }
        #endregion
    } 
    }
