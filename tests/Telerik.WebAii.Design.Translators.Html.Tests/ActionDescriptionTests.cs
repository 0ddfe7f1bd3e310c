using System;
using System.Threading;
using Telerik.WebAii.Design.Translators.Html.Calendar;
using Telerik.WebAii.Design.Translators.Html.Grid;
using Telerik.WebAii.Design.Translators.Html.ListBox;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A recorded control action describes itself by its control and its own description; the
    /// recorded (or data-bound) text it shows is taken as it is, braces included.
    /// </summary>
    public class ActionDescriptionTests
    {
        [Fact]
        public void The_description_shows_the_item_text_as_it_is()
        {
            var action = new RadListBoxItemActionDescriptor
            {
                Text = "{Select all}",
                ActionType = ListBoxItemActionType.Select,
            };

            Assert.Equal("RadListBox(''): '{Select all}' action -> 'Select'", action.FriendlyDescription);
        }

        [Fact]
        public void A_recorded_group_sort_describes_the_field_it_was_recorded_with()
        {
            var action = new GroupItemSortAction(null, "Country", "Desc");

            Assert.Contains("'Descending' order of 'Country' groups", action.FriendlyDescription);
        }

        [Fact]
        public void A_recorded_date_click_is_described_in_the_calendar_s_culture_and_leaves_the_thread_s_own()
        {
            string threadCulture = Thread.CurrentThread.CurrentCulture.Name;
            var action = new DateSelectionDescriptor(null, CalendarSelectionType.SelectDate, new DateTime(2026, 12, 17), "de-DE");

            Assert.Equal(threadCulture, Thread.CurrentThread.CurrentCulture.Name);
            Assert.Contains("Select date '17.12.2026'", action.FriendlyDescription);
        }
    }
}
