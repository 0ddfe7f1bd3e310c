using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// This action is used to right click on a RadPivotGrid field.
    /// </summary>
    [global::System.Serializable]
    [DataContract(Name = "ShowFieldContextMenu")]
    public class ShowFieldContextMenu : RadControlAction
    {
        #region Fields

        private string uniqueName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ShowFieldContextMenu class.
        /// </summary>
        /// <param name="fieldElement">Pivot grid field element.</param>
        /// <param name="uniqueName">The name of the field the context menu is shown.</param>
        public ShowFieldContextMenu(Element fieldElement, string uniqueName)
            : base("RadPivotField", fieldElement)
        {
            this.uniqueName = uniqueName;

            // Add custom controls if any.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowFieldContextMenu" /> class.
        /// </summary>
        public ShowFieldContextMenu()
        { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the unique.
        /// </summary>
        /// <value>The name of the unique.</value>
        [PrimaryProperty]
        [DataMember]
        [Description("The field unique name which context menu is shown. The value is used only for description.")]
        [Category("Behavior")]
        public string UniqueName
        {
            get { return uniqueName; }
            set { uniqueName = value; OnPropertyChanged("UniqueName"); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                return string.Format("show context menu for '{0}' field.", this.UniqueName);
            }
        }

        /// <summary>
        /// Executes the specified browser.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            var elementTopLeft = this.ControlElement.GetRectangle().Location;
            // The click lands 2 pixels in from the top-left corner, which matches the (2, 2)
            // offset that ToCode emits.
            this.ControlElement.OwnerBrowser.Desktop.Mouse.Click(MouseClickType.RightClick, new Point(elementTopLeft.X + 2, elementTopLeft.Y + 2));
        }

        /// <summary>
        /// Creates the ToCode expression for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            this.InvokeMethod(this.ControlName, typeof(PivotGridField), true, "MouseClick", MouseClickType.RightClick, 2, 2);
        }

        #endregion
    }
}
