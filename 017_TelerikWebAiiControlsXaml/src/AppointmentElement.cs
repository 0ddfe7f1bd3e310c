using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Silverlight = ArtOfTest.WebAii.Silverlight;
using UI = ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class AppointmentElement : Silverlight.UI.Control, IAppointmentElement
    {
        private static AutomationProperty isSelected = new AutomationProperty("IsSelected", typeof(bool));

        /// <summary>
        /// Gets whether the AppointmentItem is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetProperty(isSelected); }
            set { this.SetProperty(isSelected, value); }
        } 

        /// <summary>
        /// Gets the Subject of the appointment.
        /// </summary>
        public string Subject
        {
            get
            {
                // The first TextBlock found in the template is taken as the subject. Adding a
                // TextBlock earlier in the template would change the result.
                FrameworkElement textBlock = XamlControlHelper.FindElementByType(this, "TextBlock");
                if (textBlock == null)
                {
                    // A missing TextBlock throws rather than returning an empty subject.
                    throw new InvalidOperationException("Unable to find the TextBlock in the AppointmentItem");
                }
                else
                    return textBlock.TextLiteralContent;
            }
        }
       

        /// <summary>
        /// Gets the Delete Button of the AppointmentItem.
        /// </summary>
        public RadButton DeleteButton
        {
            get
            {
               
                return XamlControlHelper.FindElementByName(this, "DeleteButton").CastAs<RadButton>();
            }
        }

        /// <summary>
        /// Gets a Border object for the start resize grip.
        /// </summary>
        public UI.Border StartResizeGrip
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, "PART_StartResizeGrip").CastAs<UI.Border>();
            }

        }

        /// <summary>
        /// Gets a Border object for the end resize grip.
        /// </summary>
        public UI.Border EndResizeGrip
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, "PART_EndResizeGrip").CastAs<UI.Border>();
            }
        }


        /// <summary>
        /// Deletes this AppointmentElement. 
        /// </summary>
        public void Delete()
        {
            // Hovering first brings up the delete button. The refresh then picks up the newly
            // visible element before the click.
            this.User.HoverOver();
            this.Refresh();
            DeleteButton.User.Click();
        }

        /// <summary>
        /// Selects this AppointmentElement.
        /// </summary>
        public void Select()
        {
            // The click goes to the ContentPresenter rather than the root. This throws if no
            // ContentPresenter is found.
            XamlControlHelper.FindElementByType(this, "ContentPresenter").User.Click();       
        }      
    }


    /// <summary>
    /// Same as AppointmentElement, but adds the all-day flag, the background border and the
    /// category colour, and waits for motion to stop before deleting.
    /// </summary>
    public class AppointmentItem : Silverlight.UI.Control, IAppointmentItem 
    {
      

        private static AutomationProperty isSelected = new AutomationProperty("IsSelected", typeof(bool));
        private static AutomationProperty isAllDay = new AutomationProperty("IsAllDay", typeof(bool));

        /// <summary>
        /// Gets whether the AppointmentItem is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetProperty(isSelected); }
            set { this.SetProperty(isSelected, value); }
        }

        /// <summary>
        /// Gets whether the AppointmentItem is of allDay type.
        /// </summary>
        public bool IsAllDay
        {
            get
            {
                return (bool)GetProperty(isAllDay);
            }
        }


        /// <summary>
        /// Gets the Subject of the appointment.
        /// </summary>
        public string Subject
        {
            get
            {
                FrameworkElement textBlock = XamlControlHelper.FindElementByType(this, "TextBlock");
                if (textBlock == null)
                {
                    throw new InvalidOperationException("Unable to find the TextBlock in the AppointmentItem");
                }
                else
                    return textBlock.TextLiteralContent;
            }
        }

        /// <summary>
        /// Gets the Delete Button of the AppointmentItem.
        /// </summary>
        public IRadButton DeleteButton
        {
            get
            {

                return XamlControlHelper.FindElementByName(this, "DeleteButton").CastAs<RadButton>();
            }
        }

        /// <summary>
        /// Gets the Start resize grip.
        /// </summary>
        public FrameworkElement StartResizeGrip
        {
            get { return XamlControlHelper.FindElementByName(this,"PART_StartResizeGrip").CastAs<ArtOfTest.WebAii.Silverlight.UI.Border>(); }

        }

        /// <summary>
        /// Gets the End resize grip.
        /// </summary>
        public FrameworkElement EndResizeGrip
        {
            get { return XamlControlHelper.FindElementByName(this,"PART_EndResizeGrip").CastAs<ArtOfTest.WebAii.Silverlight.UI.Border>(); }
        }

        /// <summary>
        /// Gets the Background Border object.
        /// </summary>
        public FrameworkElement BackgroundBorder
        {
            get { return this.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("BackgroundBorder"); }
        }

        /// <summary>
        /// Gets the category color of the Appointment.
        /// </summary>
        public UI.Color CategoryColor
        {
            // This throws when the category border is missing or its background is not a solid
            // brush, such as when no category is set.
            get { return (this.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Border>("PART_Category").Background as SolidColorBrush).Color; }
        }
         
        /// <summary>
        /// Deletes this AppointmentItem. 
        /// </summary>
        public void Delete()
        {
            this.User.HoverOver();
            this.Refresh();
            // Waits until the element has been still for 200 ms, checking every 200 ms, for at
            // most 10,000 ms. This keeps the click from landing while the hover animation is still
            // moving the button.
            this.Wait.ForNoMotion(200, 200, 10000);
            // Each access to DeleteButton runs a new search, so the check and the click look the
            // element up separately.
            if (DeleteButton != null)
                DeleteButton.User.Click();
            else
                throw new ArgumentNullException("Cannot locate the appointment delete button!");
        }

        /// <summary>
        /// Selects this AppointmentItem.
        /// </summary>
        public void Select()
        {
            XamlControlHelper.FindElementByType(this, "ContentPresenter").User.Click();
        }
    }
}
