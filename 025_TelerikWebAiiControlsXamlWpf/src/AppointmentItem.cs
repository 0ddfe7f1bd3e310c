/*
 * Wraps a scheduler appointment item for UI automation. It exposes the item's selection and
 * all-day flags, its subject text and category color, and named template parts such as the delete
 * button and resize grips. Template parts are looked up by name or type on each access rather than
 * cached. Delete hovers, refreshes the tree and waits for motion to stop before it clicks.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class AppointmentItem : Control, IAppointmentItem
    {
        private static AutomationProperty isSelected = new AutomationProperty("IsSelected", typeof(bool));
        private static AutomationProperty isAllDay = new AutomationProperty("IsAllDay", typeof(bool));

        public AppointmentItem() : base() { }

        #region IAppointmentItem Members

        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelected);
            }
            set
            {
                SetProperty(isSelected, value);
            }
        }

        /// <summary>
        /// Read-only: unlike IsSelected there is no setter, so the all-day flag can be read but not
        /// set through this wrapper.
        /// </summary>
        public bool IsAllDay { get { return (bool)GetProperty(isAllDay); } }

        public string Subject
        {
            get
            {
                var textBlock = XamlControlHelper.FindElementByType(this, "TextBlock");
                if (textBlock == null)
                {
                    throw new InvalidOperationException("Unable to find the TextBlock in the AppointmentItem");
                }
                return textBlock.TextLiteralContent;
            }
        }

        public IRadButton DeleteButton
        {
            get { return XamlControlHelper.FindElementByName(this, "DeleteButton").CastAs<RadButton>(); }
        }

        public FrameworkElement StartResizeGrip
        {
            get { return XamlControlHelper.FindElementByName(this, "PART_StartResizeGrip").CastAs<Border>(); }
        }

        public FrameworkElement EndResizeGrip
        {
            get { return XamlControlHelper.FindElementByName(this, "PART_EndResizeGrip").CastAs<Border>(); }
        }

        public FrameworkElement BackgroundBorder
        {
            get { return Find.ByName<Border>("BackgroundBorder"); }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color CategoryColor
        {
            get
            {
                // Requires the PART_Category border's Background to be a SolidColorBrush. For any
                // other brush the as-cast gives null, and reading Color then throws.
                return (Find.ByName<Border>("PART_Category").Background as SolidColorBrush).Color;
            }
        }

        public void Delete()
        {
            this.User.HoverOver();
            this.Refresh();
            // Waits for the element to stop moving before the button is located and clicked, so
            // the click is not aimed at a position that is still changing after the hover.
            Wait.ForNoMotion(200, 200);
            
            // DeleteButton repeats the name search on each access, so this check and the click
            // below each do their own lookup.
            if (DeleteButton != null)
            {
                DeleteButton.User.Click();
            }
            else
            {
                throw new ArgumentNullException("Cannot locate the appointment delete button!");
            }
        }

        public void Select()
        { 
            // Clicks the first ContentPresenter inside the item rather than the item itself.
            XamlControlHelper.FindElementByType(this, "ContentPresenter").User.Click();
        }

        #endregion
    }
}
