/*
 * Reads the pivot grid's Layout value at initialization, shows it by enum name in the display
 * message and creates a layout verification step that expects that value. Until Initialize runs
 * the field holds the enum's default, so DisplayMessage and GetTask depend on that call coming
 * first.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the Layout property of the RadPivotGrid control in the browser.</summary>
    public class LayoutQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        private PivotGridLayout layout;

        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // Formats the captured enum by its name in quotes, giving "Layout is '<name>'." for
            // the stored value.
            get { return string.Format("Layout is '{0}'.", this.layout.ToString()); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotGrid");
            RadPivotGrid pivotGrid = ControlElement.As<RadPivotGrid>();
            // This snapshot is the expected value handed to LayoutVerificationDescriptor in
            // GetTask.
            layout = pivotGrid.Layout;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new LayoutVerificationDescriptor(ControlElement, this.layout);
        }
        #endregion Methods
    }
}
