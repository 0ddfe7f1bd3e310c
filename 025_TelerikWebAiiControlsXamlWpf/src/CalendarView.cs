/*
 * Wraps one calendar grid (month, year, decade or century) for UI automation and hands every
 * button lookup, click and range selection to a CalendarPanel found inside it. The panel field
 * stays null until AssignReference has run, so all button methods depend on that call coming
 * first. The display mode is read from the parent element's name, which lets one type serve all
 * four grid kinds.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using Border = ArtOfTest.WebAii.Controls.Xaml.Wpf.Border;
using ComboBox = ArtOfTest.WebAii.Controls.Xaml.Wpf.ComboBox;
using TextBox = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBox;
using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class CalendarView : ItemsControl , ICalendarView
    {
        /// <summary>
        /// Set only in AssignReference, so it follows whichever automation reference was assigned
        /// last.
        /// </summary>
        private CalendarPanel panel;

        public CalendarView() : base()
        {
        }

        [Obsolete("Use .Text instead.")]
        public string Title
        {
            get 
            {
                return this.Text;
            }
        }

        public int Index
        {
            get 
            {
                // Comes straight from the framework's sibling tag index; nothing here adjusts it.
                return this.AbsoluteSiblingTagIndex;
            }
        }

        public CalendarDisplayMode DisplayMode
        {
            get 
            {
                // Maps the parent's name to a mode. Any name other than the three listed,
                // including an unexpected one, is reported as Century.
                switch ((this.GetParent() as FrameworkElement).Name)
                {
                    case "MonthViews":
                        return CalendarDisplayMode.Month;
                    case "YearViews":
                        return CalendarDisplayMode.Year;
                    case "DecadeViews":
                        return CalendarDisplayMode.Decade;
                    default:
                        return CalendarDisplayMode.Century;
                }
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Looks the panel up again for each new reference, so later clicks search the current
            // visual tree.
            panel = this.Find.ByType<CalendarPanel>();
        }

        public void ButtonClick(string buttonText)
        {
            // The single-argument overload always passes occurrence 0 to the panel.
            this.ButtonClick(buttonText, 0);
        }

        public void ButtonClick(string buttonText, int occurrence)
        {
            panel.ButtonClick(buttonText, occurrence);
        }

        public void SelectDayRange(string firstDay, string lastDay)
        {
            // Both days default to occurrence 0, so SelectDayRange("1", "5") becomes
            // SelectDayRange("1", 0, "5", 0).
            this.SelectDayRange(firstDay, 0, lastDay, 0);
        }

        public void SelectDayRange(string firstDay, int firstDayOccurrence, string lastDay,
                                   int lastDayOccurrence)
        {
            panel.SelectDayRange(firstDay, firstDayOccurrence, lastDay, lastDayOccurrence);
        }

        public CalendarButton GetButton(string dateText)
        {
            // Defaults the occurrence to 0 and passes it through to the panel.
            return this.GetButton(dateText, 0);
        }

        public bool ContainsButton(string buttonText)
        {
            return panel.ContainsButton(buttonText);
        }

        public CalendarButton GetButton(string dateText, int occurrence)
        {
            return panel.GetButton(dateText, occurrence);
        }

    }
}
