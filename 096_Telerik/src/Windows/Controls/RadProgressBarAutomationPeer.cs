namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Automation.Peers;

    /// <summary>
    /// Exposes <see cref="RadProgressBar"/> types to UI Automation.
    /// </summary>
    [Obsolete("This class will be removed. Use Telerik.Windows.Automation.Peers.RadProgressBarAutomationPeer instead")]
    public class RadProgressBarAutomationPeer : RangeBaseAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadProgressBarAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadProgressBar"/> instance.</param>
        public RadProgressBarAutomationPeer(RadProgressBar owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the control pattern that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">An enumeration that specifies the control pattern.</param>
        /// <returns>Returns an object that supports the pattern represented by the <paramref name="patternInterface"/> 
        /// parameter if the patternInterface is RangeValue; otherwise, null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only RangeValue is returned. Every other pattern yields null and is not passed to
            // the base peer, so patterns the base would supply are not exposed.
            if (patternInterface == PatternInterface.RangeValue)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>Returns <see cref="F:System.Windows.Automation.Peers.AutomationControlType.ProgressBar"/>.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ProgressBar;
        }

        /// <summary>
        /// Gets a name that is associated with the <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <returns>Returns the name of the <see cref="T:Telerik.Windows.Controls.RadProgressBar"/>.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadProgressBar).Name;
        }

        /// <summary>
        /// Gets the text label of the <see cref="T:System.Windows.UIElement"/> that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <returns>The text label of the element that is associated with this automation peer.</returns>
        protected override string GetNameCore()
        {
            // A null or empty name from the base is normalized to an empty string, so this never
            // returns null.
            string result = base.GetNameCore();
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the help text, which is the name of the RadProgressBar type.
        /// </summary>
        /// <returns>Returns the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadProgressBar).Name;
        }

        /// <summary>
        /// Gets a point that represents the clickable space on the element 
        /// that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <returns>A point on the element that is clickable.</returns>
        protected override Point GetClickablePointCore()
        {
            // NaN coordinates report that the element has no clickable point.
            return new Point(double.NaN, double.NaN);
        }

        /// <summary>
        /// Gets an object that represents the custom data properties associated with this <see cref="RadProgressBarAutomationPeer"/>.
        /// </summary>
        /// <returns>Returns a string that contains the custom data properties and their values separated by ';' character.</returns>
        /// <remarks>
        /// Clients use this property to gain access to the serialized list of properties and their values.
        /// </remarks>
        protected override string GetItemStatusCore()
        {
            // The as-cast lets a non-RadProgressBar owner fall back to the base status. In
            // Advanced mode, IsIndeterminate is appended after the range-base properties before
            // serializing.
            RadProgressBar progressBar = this.Owner as RadProgressBar;
            if (AutomationManager.AutomationMode == AutomationMode.Advanced && progressBar != null)
            {
                List<PropertyValuePair> toReturn = progressBar.ListRangeBaseControlProperties();
                toReturn.Add(new PropertyValuePair("IsIndeterminate", progressBar.IsIndeterminate));

                return toReturn.Serialize();
            }

            return base.GetItemStatusCore();
        }
    }
}
