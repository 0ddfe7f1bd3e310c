/*
 * Lets the user pick a project element in an embedded elements explorer and exposes the pick as an
 * ElementDescriptor for a modal dialog host. The descriptor constructor stores the starting
 * descriptor twice, as the live selection and as a restore point, then binds the explorer to the
 * current project and preselects that element. Explorer selection events update the live
 * selection, and a double click acts like OK by detaching and closing the parent window. The
 * host's prompt callback then keeps, restores or clears the selection depending on the button
 * pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.Windows.Controls;
using ArtOfTest.Common.Design.UI;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for WpfProjectElementsSelector.xaml
    /// </summary>
    public partial class WpfProjectElementsSelector : System.Windows.Controls.UserControl, IModalUIContent
    {
        #region Fields

        ElementDescriptor _selectedElementDescriptor;
        /// <summary>
        /// Kept unchanged so Cancel can put it back, and used to limit the explorer to its
        /// technology type.
        /// </summary>
        ElementDescriptor _originalDescriptor;

        #endregion
        #region Constructors

        /// <summary>
        /// Leaves the explorer unbound with no handlers attached, so SelectedElementDescriptor
        /// stays null.
        /// </summary>
        public WpfProjectElementsSelector()
        {
            InitializeComponent();
        }

        public WpfProjectElementsSelector(ElementDescriptor elementDescriptor)
        {
            InitializeComponent();

            _selectedElementDescriptor = elementDescriptor;
            _originalDescriptor = elementDescriptor;
            InitializeElementExplorer();
        }

        #endregion

        public ElementDescriptor SelectedElementDescriptor
        {
            get
            {
                return _selectedElementDescriptor;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Detach();
            
            var window = this.ParentOfType<Window>();
            window.Close();
        }

        private void elementsExplorer1_ElementSelected(object sender, GenericEventArgs<ArtOfTest.Common.Design.ProjectModel.ElementNode> e)
        {
            // Only folder and locator builder nodes replace the selection; clicking any other kind
            // keeps the previous descriptor.
            if (e.Value.NodeData.Kind == ElementNodeKind.Folder 
                || e.Value.NodeData.Kind == ElementNodeKind.LocatorBuilder)
            {
                _selectedElementDescriptor = e.Value.GetElementDescriptor();
            }
        }

        private void InitializeElementExplorer()
        {
            elementsExplorer1.ShowToolStrip = false;
            elementsExplorer1.ShowSpecificTechnologyType = true;

            // Without a starting descriptor no technology type is assigned, even though showing a
            // specific type is switched on above.
            if (_originalDescriptor != null)
            {
                elementsExplorer1.SpecificTechnologyType = _originalDescriptor.TechnologyType;
            }

            var project = Orchestrator.Current.Project;
            

            elementsExplorer1.BindElements = true;
            elementsExplorer1.BindTemp(project);
            if (_selectedElementDescriptor != null)
            {
                // Polls IsReady for at most two seconds; after that SetCurrentNode runs whether or
                // not binding has finished.
                DateTime start = DateTime.Now;

                // SPECIAL WAIT: For this control, we must make sure binding-temp is finished
                // before trying to set the node
                while (elementsExplorer1.IsReady == false)
                {
                    if((DateTime.Now - start) > TimeSpan.FromSeconds(2)) { break; }
                }
                elementsExplorer1.SetCurrentNode(_selectedElementDescriptor);
            }

            elementsExplorer1.ElementNodeSelected += new EventHandler<GenericEventArgs<ArtOfTest.Common.Design.ProjectModel.ElementNode>>(elementsExplorer1_ElementSelected);
            // A double click runs the OK handler, so it detaches and closes the hosting window
            // just like pressing OK.
            elementsExplorer1.ElementNodeDoubleClick += new EventHandler(btnOK_Click);
        }

        private void Detach()
        {
            // Delegates compare equal by target and method, so these new instances remove the ones
            // added in InitializeElementExplorer.
            elementsExplorer1.ElementNodeSelected -= new EventHandler<GenericEventArgs<ArtOfTest.Common.Design.ProjectModel.ElementNode>>(elementsExplorer1_ElementSelected);
            elementsExplorer1.ElementNodeDoubleClick -= new EventHandler(btnOK_Click);
        }

        #region IModalUIContent Members

        /// <summary>
        /// Returns true only for Ignore, which nulls the selection without detaching handlers; OK
        /// and Cancel detach and return false, and any other result changes nothing and returns
        /// false.
        /// </summary>
        public bool OnPrePrompt(DialogResult prompt)
        {
            switch (prompt)
            {
                case DialogResult.OK:
                    Detach();
                    break;

                case DialogResult.Cancel:

                    // Restore selected expression, since we are canceling
                    _selectedElementDescriptor = _originalDescriptor;
                    Detach();
                    break;

                case DialogResult.Ignore: // This means a clear of the value
                   // NOTE:
                   // User probably want to clear the value, so don't validate
                   // and clearing the descriptor
                    _selectedElementDescriptor = null;
                    return true;
            }

            return false;

        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get
            {
                return "Project Elements Selector";
            }
        }

        public virtual System.Windows.Forms.DialogResult[] GetButtons()
        {
            // Ignore is shown with the label "Clear" through OverrideButtonText, and pressing it
            // empties the selection in OnPrePrompt.
            return new DialogResult[] { DialogResult.Ignore, DialogResult.OK, DialogResult.Cancel };
        }

        public virtual string OverrideButtonText(DialogResult button)
        {
            switch (button)
            {
                case DialogResult.Ignore:
                    return "Clear";
            }

            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }

        public bool CanResize { get { return true; } }

        #endregion
    }
}
