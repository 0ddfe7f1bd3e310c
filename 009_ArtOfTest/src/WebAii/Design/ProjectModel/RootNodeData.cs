using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
	/// <summary>
    /// Object that holds a project's structure. This object is used to store
    /// the user elements that were discovered using the crawler, along with the
    /// heuristics selected to create these elements.
	/// </summary>
	public class RootNodeData : INodeData, INotifyPropertyChanged
	{
        #region Member Variables
        #endregion

        #region Public Methods

        #region GetUniqueKey
        /// <summary>
        /// Returns a unique key that identify this node.
        /// calling com.Name, will return the unique key for this node. Other users should
        /// call Name instead.
        /// </summary>
        /// <returns></returns>
        public string GetUniqueKey()
        {
            // Constant key: every root node shares the same identity, so at most one root is
            // expected per tree.
            return "$ROOT";
        }//GetUniqueKey()
        #endregion

        #region Kind
        /// <summary>
        /// Root nodes always report kind 0.
        /// </summary>
        public int Kind
        {
            get
            {
                return 0;
            }
        }
        #endregion

        #region Clone
        /// <summary>
        /// Clones this object and returns a new cloned one.
        /// </summary>
        /// <returns></returns>
        public INodeData Clone()
        {
            // No state to copy, so a clone is just a fresh instance.
            RootNodeData rg = new RootNodeData();
            return rg;
        }//Clone
        #endregion

        #region CopyTo
        /// <summary>
        /// Copy the contents of this smart wrapper into the incoming wrapper object.
        /// </summary>
        /// <param name="o"></param>
        public void CopyTo(INodeData o)
        {
        }//CopyTo
        #endregion

        #endregion

        #region Properties

        #region FriendlyName
        /// <summary>
        /// This is the editable name of the element, the node this object is for.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                // The name is fixed; assignments are discarded, and PropertyChanged is never
                // raised because nothing can change.
                return "All Pages";
            }
            set
            {
            }
        }//Name
        #endregion

        #endregion

        #region Events
        /// <summary>
        /// This is an internal event where the internal model will hook into
        /// to be notified of property changes. 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged()
        {
        }//OnPropertyChanged
        #endregion
    }//RootNodeData
}//ns
