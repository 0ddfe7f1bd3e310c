/*
 * Represents the fixed root of a project's node tree, with no state of its own: its key, kind,
 * display name and code reference are constants, cloning returns a fresh instance, and matching
 * compares only Kind.
 */
using System.ComponentModel;
using System.CodeDom;

namespace ArtOfTest.Common.Design.ProjectModel
{
    public class RootNodeData : INodeData, INotifyPropertyChanged
    {
        #region INodeData Members

        public string GetUniqueKey()
        {
            // Every root instance returns this same constant key.
            return "$ROOT";
        }        

        [Browsable(false)]
        public int Kind
        {
            get { return 0; }
        }

        public INodeData Clone()
        {
            return new RootNodeData();
        }

        public void CopyTo(INodeData o)
        {
            // Do nothing.
        }

        [Description("Friendly name to easily identify this node. Use 'Pages' dot in code to access each node under the root.")]
        public string FriendlyName
        {
             get
            {
                return "All Pages";
              }
            set
            {
                //do nothing
            }
            
        }

        [Browsable(false)]
        public CodeExpression VariableReference
        {
            get
            {
                  // Generated code reaches the root through the literal snippet "Pages"; the
                  // setter discards any assigned value.
                  return new CodeSnippetExpression("Pages");
            }
            set
            {
                //Do nothing;
            }
           
        }

        #endregion
        

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged()
        {
            if (PropertyChanged != null)
            {
            }
        }

        #region INodeData Members


        /// <summary>
        /// Only Kind is compared, so any node whose Kind is 0 matches this root.
        /// </summary>
        public bool Match(INodeData obj)
        {
            return (this.Kind == obj.Kind);
        }

        #endregion
    }
}
