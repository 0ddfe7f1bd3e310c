/*
 * Wraps a time bar control for UI automation by exposing its child parts and four string-valued
 * automation properties. The part getters (StackPanel, ItemContainer, GroupContainer,
 * TimeBarPanel, TimeBarContentPanel and the indicator list) run a new search beneath this control
 * on every access, so they track the current visual tree instead of a stored snapshot. The
 * selection and visible-period properties read and write through GetProperty and SetProperty with
 * the static descriptors declared at the top.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;
    using System.Collections.Generic;

    public class RadTimeBar : ContentControl
    {
        /// <summary>
        /// These descriptors are static and shared by every instance; each one pairs a property
        /// name with the string type, which is why the getters below cast the result to string.
        /// </summary>
        private static AutomationProperty selectionStartProperty = new AutomationProperty("SelectionStart", typeof(string));
        private static AutomationProperty selectionEndProperty = new AutomationProperty("SelectionEnd", typeof(string));
        private static AutomationProperty visiblePeriodStartProperty = new AutomationProperty("VisiblePeriodStart", typeof(string));
        private static AutomationProperty visiblePeriodEndProperty = new AutomationProperty("VisiblePeriodEnd", typeof(string));

        #region Properties
        /// <summary>
        /// No result is cached; each read repeats the search, so keeping the returned object is the
        /// way to avoid searching again.
        /// </summary>
        public TimeBarStackPanel StackPanel
        {
            get { return this.Find.ByType<TimeBarStackPanel>(); }
        }

        public ItemContainer ItemContainer
        {
            get { return this.Find.ByType<ItemContainer>(); }
        }

        public GroupContainer GroupContainer
        {
            get { return this.Find.ByType<GroupContainer>(); }
        }

        public TimeBarPanel TimeBarPanel
        {
            get { return this.Find.ByType<TimeBarPanel>(); }
        }

        public TimeBarContentPanel TimeBarContentPanel
        {
            get { return this.Find.ByType<TimeBarContentPanel>(); }
        }
        public override string XamlTag
        {
            get { return "radtimebar"; }
        }

        /// <summary>
        /// Unlike the single-part getters, this one collects every SelectionVisibilityIndicator
        /// found beneath the control into a list.
        /// </summary>
        public IList<SelectionVisibilityIndicator> SelectionVisibilityIndicators
        {
            get { return this.Find.AllByType<SelectionVisibilityIndicator>(); }
        }

        #endregion
        #region AssignReference method
        /// <summary>
        /// Only forwards to the base; the class holds no fields of its own that would need
        /// resetting when the reference changes.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion //AssignReference method

        /// <summary>
        /// The value travels as a raw string in both directions, with no parsing or validation
        /// here, so callers must supply and expect whatever text format the control uses.
        /// </summary>
        public string SelectionStart
        {
            get { return (string)this.GetProperty(selectionStartProperty); }
            set { this.SetProperty(selectionStartProperty, value); }
        }

        public string SelectionEnd
        {
            get { return (string)this.GetProperty(selectionEndProperty); }
            set { this.SetProperty(selectionEndProperty, value); }
        }

        public string VisiblePeriodStart
        {
            get { return (string)this.GetProperty(visiblePeriodStartProperty); }
            set { this.SetProperty(visiblePeriodStartProperty, value); }
        }

        public string VisiblePeriodEnd
        {
            get { return (string)this.GetProperty(visiblePeriodEndProperty); }
            set { this.SetProperty(visiblePeriodEndProperty, value); }
        }
    }
}
