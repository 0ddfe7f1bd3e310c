using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="AxisAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class AxisAutomationPeer : ChartElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public AxisAutomationPeer(Axis owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Appends the axis settings to the base list in this fixed order. An owner that is not an
        /// Axis gets the base list only.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var customProperties = base.GetCustomPropertyValuesCore();

            var owner = this.Owner as Axis;

            if (owner != null)
            {
                customProperties.Add(new PropertyValuePair("ZIndex", owner.ZIndex));
                customProperties.Add(new PropertyValuePair("LabelRotationAngle", owner.LabelRotationAngle));
                customProperties.Add(new PropertyValuePair("ShowLabels", owner.ShowLabels));
                customProperties.Add(new PropertyValuePair("LabelInterval", owner.LabelInterval));
                customProperties.Add(new PropertyValuePair("LineStroke", owner.LineStroke));
                customProperties.Add(new PropertyValuePair("LineDashArray", owner.LineDashArray));
                customProperties.Add(new PropertyValuePair("Title", owner.Title));
                customProperties.Add(new PropertyValuePair("LabelFormat", owner.LabelFormat));
                customProperties.Add(new PropertyValuePair("ElementBrush", owner.ElementBrush));
                customProperties.Add(new PropertyValuePair("LabelFitMode", owner.LabelFitMode));
                customProperties.Add(new PropertyValuePair("LineThickness", owner.LineThickness));
                customProperties.Add(new PropertyValuePair("LastLabelVisibility", owner.LastLabelVisibility));
                customProperties.Add(new PropertyValuePair("MajorTickOffset", owner.MajorTickOffset));
                customProperties.Add(new PropertyValuePair("LabelOffset", owner.LabelOffset));
                customProperties.Add(new PropertyValuePair("TickThickness", owner.TickThickness));
            }

            return customProperties;
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>
        /// A string that contains the localized customized control type for the element associated with this AutomationPeer.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // The runtime type name is used, so each axis subclass gets its own text without
            // overriding this method.
            string name = this.Owner.GetType().Name;
            // Inserts a space before a capital that follows a lowercase letter or starts a
            // lowercase run. For example, "DateTimeCategoricalAxis" becomes " Date Time
            // Categorical Axis", and a run of capitals such as "ABCAxis" becomes "ABC Axis".
            name = Regex.Replace(name, @"((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", " $1");
            // Trim removes the leading space added before the first word, so "LinearAxis" ends up
            // as "linear axis".
            return name.Trim().ToLower();
        }

        /// <summary>
        /// Gets the help text for this automation peer.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            // The same help text for every axis type. The localized type is what tells them apart.
            return "Axis";
        }
    }
}
