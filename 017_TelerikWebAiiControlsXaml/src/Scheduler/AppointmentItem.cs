/*
 * Drives a scheduler appointment through simulated mouse input and works out which time slots it
 * covers from on-screen geometry. Slot queries compare the appointment's screen rectangle, or the
 * left edge of its start resize handle and the right edge of its end resize handle, with the
 * rectangles of the parent AppointmentsControl's TimeSlots, allowing a 13-pixel margin. Slot width
 * is always taken from the first slot and assumed to apply to every slot, both when counting
 * occupied slots and when turning a slot count into a resize drag distance. Index-based lookups
 * read the parent's TimeSlots list, and day-based lookups go through the parent's
 * GetDayTimeSlotItem. Drags and deletes refresh the wrapper afterward so that later geometry reads
 * see the new layout.
 */
namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    using System.Collections.Generic;
    using Rectangle = System.Drawing.Rectangle;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common;

    public class AppointmentItem : ListBoxItem
    {
        /// <summary>
        /// Pixel tolerance between a slot edge and the matching appointment edge: an edge up to
        /// this far inside the slot still counts as aligned with it.
        /// </summary>
        private const int TimeSlotBorderDifference = 13;

        #region Constructor
        public AppointmentItem()
            : base()
        {

        }
        #endregion

        #region Properties

        public string Subject
        {
            get { return this.Find.ByName<TextBox>("PART_SubjectTextBox").Text; }
        }

        public Visibility RecurrentMaskVisibility
        {
            get { return this.Find.ByName<Image>("recurrenceMark").ComputedVisibility; }
        }

        public Button DeleteButton
        {
            get { return this.Find.ByName("PART_DeleteButton").CastAs<RadButton>(); }
        }

        // Gets count of the occupied time slots by the appointment
        public int TimeSlotLength
        {
            // Integer division truncates before one is added. With a slot width of 100, an
            // appointment 90 wide gives 0 + 1 = 1, one 190 wide gives 2 and one 200 wide gives 3.
            // A zero slot width throws DivideByZeroException, and an empty TimeSlots list makes
            // TimeSlotRectangle throw.
            get
            {
                // All the time Slots have equal width
                int timeSlotWidth = this.TimeSlotRectangle.Width;

                // Get the width of the appointment and calculate how many solts it takes
                return (this.GetScreenRectangle().Width / timeSlotWidth) + 1;
            }
        }

        public TimeSlotItem TimeSlotOwner
        {
            get
            {
                // Only single-slot appointments have an owner; for wider ones the caller should
                // use StartTimeSlot and EndTimeSlot.
                if (this.TimeSlotLength > 1)
                {
                    return null;
                }
                IList<TimeSlotItem> timeSlots = this.Parent<AppointmentsControl>().TimeSlots;
                for (int i = 0; i < timeSlots.Count; i++)
                {
                    if (this.FallsInSlotRectangle(timeSlots[i]))
                    {
                        return timeSlots[i];
                    }
                }
                // Throw if appointment cannot be located
                throw new System.InvalidOperationException(string.Format("Unsupported scenario for appointment with subject '{0}'!", this.Subject));
            }
        }

        /// <summary>
        /// This is the counterpart of TimeSlotOwner: it returns null for a single-slot appointment,
        /// otherwise the first slot in list order whose rectangle passes StartsWithSlotRectangle,
        /// and it throws if no slot does.
        /// </summary>
        public TimeSlotItem StartTimeSlot
        {
            get
            {
                if (this.TimeSlotLength == 1)
                {
                    return null;
                }
                IList<TimeSlotItem> timeSlots = this.Parent<AppointmentsControl>().TimeSlots;
                for (int i = 0; i < timeSlots.Count; i++)
                {
                    if (this.StartsWithSlotRectangle(timeSlots[i]))
                    {
                        return timeSlots[i];
                    }
                }
                // Throw if appointment cannot be located
                throw new System.InvalidOperationException(string.Format("Unsupported scenario for appointment with subject '{0}'!", this.Subject));
            }
        }

        /// <summary>
        /// This mirrors StartTimeSlot but tests each slot with EndsWithSlotRectangle.
        /// </summary>
        public TimeSlotItem EndTimeSlot
        {
            get
            {
                if (this.TimeSlotLength == 1)
                {
                    return null;
                }
                IList<TimeSlotItem> timeSlots = this.Parent<AppointmentsControl>().TimeSlots;
                for (int i = 0; i < timeSlots.Count; i++)
                {
                    if (this.EndsWithSlotRectangle(timeSlots[i]))
                    {
                        return timeSlots[i];
                    }
                }
                // Throw if appointment cannot be located
                throw new System.InvalidOperationException(string.Format("Unsupported scenario for appointment with subject '{0}'!", this.Subject));
            }
        }

        /// <summary>
        /// The resize handles give the horizontal extent used by the start and end checks, where
        /// the whole item's rectangle is used by FallsInSlotRectangle.
        /// </summary>
        private ArtOfTest.WebAii.Silverlight.UI.Rectangle ResizeStart
        {
            get
            {
                return this.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Rectangle>("PART_ResizeStart");
            }
        }

        private ArtOfTest.WebAii.Silverlight.UI.Rectangle ResizeEnd
        {
            get
            {
                return this.Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Rectangle>("PART_ResizeEnd");
            }
        }

        /// <summary>
        /// The first slot's screen rectangle is the width reference for TimeSlotLength and Resize.
        /// </summary>
        private Rectangle TimeSlotRectangle
        {
            get { return this.Parent<AppointmentsControl>().TimeSlots[0].GetScreenRectangle(); }
        }

        #endregion
        #region Methods
        // Simple click
        public void Select()
        {
            // The click targets the inner AppointmentSlotPresenter found by type, not the list
            // item itself.
            this.Find.ByType("AppointmentSlotPresenter").User.Click();
        }

        // Method takes a slotIndex param and drags an appointment to the specified position
        public void DragToTimeSlot(int slotIndex)
        {
            // Indexes straight into the parent's TimeSlots, so an out-of-range slotIndex throws
            // from the list indexer.
            TimeSlotItem timeSlotOwner = this.Parent<AppointmentsControl>().TimeSlots[slotIndex];
            this.DragToTimeSlot(timeSlotOwner);
        }

        public void DragToTimeSlotDay(int slotDay, int occurrence)
        {
            // The parent throws ArgumentException when no slot shows the day text, and
            // ArgumentOutOfRangeException when occurrence is not below the number of matches.
            DragToTimeSlot(this.GetDayTimeSlot(slotDay, occurrence));
        }

        // Drags an appointment to the specified time slot
        public void DragToTimeSlot(FrameworkElement timeSlot)
        {
            this.User.DragTo(timeSlot);
            // Refreshes so that later screen-rectangle reads reflect the dropped position.
            this.Refresh();
        }

        public void ResizeFromStart(int slots)
        {
            // The extra step applies only when the start handle moves right, into the appointment.
            // With 100-pixel slots, slots = 2 gives (2 + 1 - 0.5) * 100 = +250 and slots = -2
            // gives -150.
            int addStep = slots > 0 ? 1 : 0;

            this.Resize(this.ResizeStart, slots, addStep);
        }

        public void ResizeFromEnd(int slots)
        {
            // Here the extra step applies when the end handle moves left. With 100-pixel slots,
            // slots = -2 gives -250 and slots = 2 gives +150.
            int addStep = slots < 0 ? 1 : 0;

            this.Resize(this.ResizeEnd, slots, addStep);
        }

        public void Delete()
        {
            // The button is rendered only when the mouse is hover the appointment
            this.User.HoverOver();
            // The hover must come before this refresh, because the delete button only exists while
            // the pointer is over the item and must be in the refreshed tree before the click.
            this.Refresh();
            // The click only starts the delete; any confirmation window that follows is left to
            // the caller, as AppointmentsControl.DeleteAppointment does.
            this.DeleteButton.User.Click();
        }

        public bool FallsInSlotIndex(int slotIndex)
        {
            TimeSlotItem timeSlotOwner = this.Parent<AppointmentsControl>().TimeSlots[slotIndex];
            return FallsInSlotRectangle(timeSlotOwner);
        }

        /// <summary>
        /// Occurrence 0 selects the first slot showing that day number.
        /// </summary>
        public bool FallsInDaySlot(int slotDay)
        {
            return FallsInDaySlot(slotDay, 0);
        }

        public bool FallsInDaySlot(int slotDay, int occurrence)
        {
            TimeSlotItem timeSlotOwner = GetDayTimeSlot(slotDay, occurrence);
            return FallsInSlotRectangle(timeSlotOwner);
        }

        /// <summary>
        /// True when the appointment sits wholly inside the slot. Its left edge is at or up to 12
        /// pixels right of the slot's left, its right edge is 1 to 12 pixels left of the slot's
        /// right, and it lies strictly inside vertically. For a slot from 100 to 200, an
        /// appointment from 100 to 188 passes, while one ending at 187 (gap 13) or at 200 (not
        /// strictly inside) fails.
        /// </summary>
        public bool FallsInSlotRectangle(FrameworkElement timeSlot)
        {
            Rectangle currentRectangle = this.GetScreenRectangle();
            int currentRectangleLeft = currentRectangle.Left;
            int currentRectangleRight = currentRectangle.Right;
            int currentRectangleTop = currentRectangle.Top;
            int currentRectangleBottom = currentRectangle.Bottom;

            Rectangle timeSlotRectangle = timeSlot.GetScreenRectangle();
            int timeSlotRectangleLeft = timeSlotRectangle.Left;
            int timeSlotRectangleRight = timeSlotRectangle.Right;
            int timeSlotRectangleTop = timeSlotRectangle.Top;
            int timeSlotRectangleBottom = timeSlotRectangle.Bottom;

            return (timeSlotRectangleLeft <= currentRectangleLeft) &&
                   (currentRectangleLeft - timeSlotRectangleLeft < TimeSlotBorderDifference) &&
                   (currentRectangleRight < timeSlotRectangleRight) &&
                   (timeSlotRectangleRight - currentRectangleRight < TimeSlotBorderDifference) &&
                   (timeSlotRectangleTop < currentRectangleTop) &&
                   (currentRectangleBottom < timeSlotRectangleBottom);
        }

        public bool StartsWithSlotIndex(int slotIndex)
        {
            TimeSlotItem timeSlotOwner = this.Parent<AppointmentsControl>().TimeSlots[slotIndex];
            return StartsWithSlotRectangle(timeSlotOwner);
        }

        public bool StartsWithDaySlot(int slotDay)
        {
            return StartsWithDaySlot(slotDay, 0);
        }

        public bool StartsWithDaySlot(int slotDay, int occurrence)
        {
            TimeSlotItem timeSlotOwner = GetDayTimeSlot(slotDay, occurrence);
            return StartsWithSlotRectangle(timeSlotOwner);
        }

        /// <summary>
        /// True when the appointment begins in this slot and runs past it. The start handle's left
        /// edge is 1 to 13 pixels right of the slot's left, the end handle's right edge lies beyond
        /// the slot's right, and the item is strictly inside vertically. For a slot from 100 to
        /// 200, handles spanning 110 to 350 pass and a start at exactly 100 fails.
        /// </summary>
        public bool StartsWithSlotRectangle(FrameworkElement timeSlot)
        {
            int currentRectangleLeft = this.ResizeStart.GetScreenRectangle().Left;
            int currentRectangleRight = this.ResizeEnd.GetScreenRectangle().Right;
            int currentRectangleTop = this.GetScreenRectangle().Top;
            int currentRectangleBottom = this.GetScreenRectangle().Bottom;

            Rectangle timeSlotRectangle = timeSlot.GetScreenRectangle();
            int timeSlotRectangleLeft = timeSlotRectangle.Left;
            int timeSlotRectangleRight = timeSlotRectangle.Right;
            int timeSlotRectangleTop = timeSlotRectangle.Top;
            int timeSlotRectangleBottom = timeSlotRectangle.Bottom;

            return (timeSlotRectangleLeft < currentRectangleLeft) &&
                   (currentRectangleLeft - timeSlotRectangleLeft <= TimeSlotBorderDifference) &&
                   (timeSlotRectangleRight < currentRectangleRight) &&
                   (timeSlotRectangleTop < currentRectangleTop) &&
                   (currentRectangleBottom < timeSlotRectangleBottom);
        }

        public bool EndsWithSlotIndex(int slotIndex)
        {
            TimeSlotItem timeSlotOwner = this.Parent<AppointmentsControl>().TimeSlots[slotIndex];
            return EndsWithSlotRectangle(timeSlotOwner);
        }
        public bool EndsWithDaySlot(int slotDay)
        {
            return EndsWithDaySlot(slotDay, 0);
        }

        public bool EndsWithDaySlot(int slotDay, int occurrence)
        {
            TimeSlotItem timeSlotOwner = GetDayTimeSlot(slotDay, occurrence);
            return EndsWithSlotRectangle(timeSlotOwner);
        }

        /// <summary>
        /// True when the appointment ends in this slot after starting before it. The start handle
        /// is left of the slot's left, the end handle's right edge is 1 to 13 pixels short of the
        /// slot's right, and the item is strictly inside vertically.
        /// </summary>
        public bool EndsWithSlotRectangle(FrameworkElement timeSlot)
        {
            int currentRectangleLeft = this.ResizeStart.GetScreenRectangle().Left;
            int currentRectangleRight = this.ResizeEnd.GetScreenRectangle().Right;
            int currentRectangleTop = this.GetScreenRectangle().Top;
            int currentRectangleBottom = this.GetScreenRectangle().Bottom;

            Rectangle timeSlotRectangle = timeSlot.GetScreenRectangle();
            int timeSlotRectangleLeft = timeSlotRectangle.Left;
            int timeSlotRectangleRight = timeSlotRectangle.Right;
            int timeSlotRectangleTop = timeSlotRectangle.Top;
            int timeSlotRectangleBottom = timeSlotRectangle.Bottom;

            return (currentRectangleLeft < timeSlotRectangleLeft) &&
                   (currentRectangleRight < timeSlotRectangleRight) &&
                   (timeSlotRectangleRight - currentRectangleRight <= TimeSlotBorderDifference) &&
                   (timeSlotRectangleTop < currentRectangleTop) &&
                   (currentRectangleBottom < timeSlotRectangleBottom);
        }

        // the occurrence index is only applicable if there are several TimeSlots
        // with the same day text, e.g. Day View, the same days are displayed in multiple time slots.
        private TimeSlotItem GetDayTimeSlot(int slotDay, int occurrence)
        {
            // Delegates to the parent, so the same ArgumentException or
            // ArgumentOutOfRangeException cases apply to every day-based query here.
            return this.Parent<AppointmentsControl>().GetDayTimeSlotItem(slotDay, occurrence);
        }

        /// <summary>
        /// The offset points at the middle of the last slot to be covered, hence the -0.5. With
        /// zero slots, addStep is 0 for both handles, so the offset becomes -0.5 * width and then
        /// flips to +0.5 * width, a half-slot drag to the right.
        /// </summary>
        private void Resize(ArtOfTest.WebAii.Silverlight.UI.Rectangle resizeRectangle, int slots, int addStep)
        {
            // All the time Slots have equal width, 
            int pixelPerSlot = this.TimeSlotRectangle.Width;

            // direct mouse to go to the center of the last last timeslot to be occupied
            double offsetFromOrigin = (System.Math.Abs(slots) + addStep - 0.5) * pixelPerSlot;

            // this offset should be negative if we want to move to the left
            offsetFromOrigin = slots > 0 ? offsetFromOrigin : -offsetFromOrigin;
            // The cast truncates toward zero: with 75-pixel slots, 1.5 * 75 = 112.5 becomes 112.
            resizeRectangle.User.DragTo((int)offsetFromOrigin, 0, 1, 0, OffsetReference.BottomRightCorner);
        }
        #endregion
    }
}
