/*
 * Wraps a scheduler appointment element in the automated WPF application so tests can read its
 * selection state and subject text, and can delete or select it through simulated mouse input.
 * Each property reads a live automation value or searches the element's visual subtree on every
 * access, so nothing is cached between calls.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class AppointmentElement : Control, IAppointmentElement
    {
        /// <summary>
        /// Shared descriptor for the remote IsSelected value; GetProperty and SetProperty use it to
        /// read and write that value on the live element, and the getter casts the result straight
        /// to bool.
        /// </summary>
        private static AutomationProperty isSelected = new AutomationProperty("IsSelected", typeof(bool));

        public AppointmentElement() : base() { }

        #region IAppointmentElement Members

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

        public string Subject
        {
            get
            {
                // The first TextBlock found under the appointment is taken as the subject, so a
                // template with several TextBlocks returns whichever one the search reaches first.
                var textBlock = XamlControlHelper.FindElementByType(this, "TextBlock");
                if (textBlock == null)
                {
                    throw new InvalidOperationException("Unable to find the TextBlock in the AppointmentItem");
                }
                return textBlock.TextLiteralContent;
            }
        }

        public RadButton DeleteButton
        {
            get { return XamlControlHelper.FindElementByName(this, "DeleteButton").CastAs<RadButton>(); }
        }

        public Border StartResizeGrip
        {
            get { return XamlControlHelper.FindElementByName(this, "PART_StartResizeGrip").CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>(); }
        }

        public Border EndResizeGrip
        {
            get { return XamlControlHelper.FindElementByName(this, "PART_EndResizeGrip").CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.Border>(); }
        }

        public void Delete()
        {
            // The hover happens before the refresh and the DeleteButton lookup, so the tree that
            // is searched shows the appointment in its hovered state.
            this.User.HoverOver();
            this.Refresh();
            DeleteButton.User.Click();
        }

        public void Select()
        { 
            XamlControlHelper.FindElementByType(this, "ContentPresenter").User.Click();
        }

        #endregion
    }
}
