/*
 * Reads a configuration panel fields container's field count and its container type, and shows
 * both in one message before building a verification step that receives both values. The type and
 * count are set together in Initialize, so the message and step are only meaningful after that
 * call; before it the count is 0 and the type is the enum default.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using System;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the FieldsCount property of the ConfigurationPanelFieldsContainer control in the browser.</summary>
    public class ConfigurationPanelContainerFieldsCountQuickTask : RadControlQuickTask
    {
        #region Fields (2)

        private int count;

        private FieldType containerType;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // The container type's name has any "Visible" text removed before display, while a
            // name without it passes unchanged; the count follows in quotes, e.g. a count of 3
            // ends with "fields count is '3'."
            get { return string.Format("'{0}' container fields count is '{1}'.", this.containerType.ToString().Replace("Visible", ""), this.count); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "ConfigurationPanelFieldsContainer");
            ConfigurationPanelFieldsContainer container = ControlElement.As<ConfigurationPanelFieldsContainer>();
            count = container.FieldsCount;
            // The container type is passed to the descriptor along with the count, so the step
            // checks the count of the container kind seen here.
            containerType = container.ContainerType;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Argument order is type first, then count, matching the descriptor's constructor.
            return new ConfigurationPanelContainerFieldsCountVerificationDescriptor(ControlElement, this.containerType, this.count);
        }
        #endregion Methods
    }
}
