namespace ArtOfTest.Common.Design.ProjectModel
{
    using System.CodeDom;
    using System.ComponentModel;

    /// <summary>
    /// This is a pre-defined node that contains all the elements with the <see cref="ArtOfTest.WebAii.ObjectModel.ElementTag.Dummy"/> tag.
    /// </summary>
    public class DummyElementsNode : INodeData, INotifyPropertyChanged
    {
        #region INodeData Members

        /// <summary>
        /// Gets a unique key for this node data within its parent node.
        /// </summary>
        public string GetUniqueKey()
        {
            // Fixed key, so at most one such node is distinguishable within a parent.
            return "$DummyElements";
        }

        /// <summary>
        /// Gets the kind of node.
        /// </summary>
        [Browsable(false)]
        public int Kind
        {
            // Match compares only this value.
            get { return (int)NodeKindSpecial.DummyElements; }
        }

        /// <summary>
        /// Returns a clone of this data node.
        /// </summary>
        /// <returns></returns>
        public INodeData Clone()
        {
            // The node carries no state, so a fresh instance is a full copy.
            return new DummyElementsNode();
        }

        /// <summary>
        /// Copies the current instance data to the specified object
        /// </summary>
        /// <param name="o"></param>
        public void CopyTo(INodeData o)
        {
        }

        /// <summary>
        /// Gets or sets the node data friendly name.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                // Always this text; assignments are ignored.
                return "Predefined Elements";
            }
            set
            {
                // NO NEED TO KEEP A FIELD FOR THIS SINCE THE UI NODE HOLDS THE FRIENDLY NAME ALREADY	
            }
        }

        /// <summary>
        /// Gets or sets the Variable Reference used when generating the testing code from this object.
        /// </summary>
        [Browsable(false)]
        public CodeExpression VariableReference
        {
            // Returns a new snippet on each read that emits the bare identifier DummyElements into
            // generated code.
            get
            {
                // This is a special case (look in GetCSharpStatements and VBStatement)
                return new CodeSnippetExpression("DummyElements");
            }
            // Assigned references are discarded; the getter always supplies the snippet.
            set
            {
                // Do Nothing.
            }
        }

        /// <summary>
        /// Occurs when a value in this data node changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Placeholder for value change notification; this node has no changing values.
        /// </summary>
        private void OnPropertyChanged()
        {
            if (PropertyChanged != null)
            {
            }
        }

        public bool Match(INodeData obj)
        {
            // Any two instances of this node match each other, and a null argument throws.
            return this.Kind == obj.Kind;
        }

        #endregion
    }
}
