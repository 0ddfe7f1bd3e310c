/*
 * Records and replays dragging a scheduler appointment item onto a time slot chosen by index. The
 * constructor captures the subject, slot index and slot text. Execute casts ControlElement to
 * AppointmentItem and calls DragToTimeSlot with TimeSlotIndex, and ToCode passes the same method
 * name and index. The subject and slot text feed only Description.
 */
using System;

using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.ComponentModel;
using AppointmentItem = Telerik.WebAii.Controls.Xaml.Scheduler.AppointmentItem;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    /// <summary>
    /// Defines the drag to time slot action to perform against the RadScheduler control AppointmentItem.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerAppointmentItemDragToTimeSlotAction" ) ]
    public class AppointmentItemDragToTimeSlotAction : RadControlActionDescriptor
    {
        #region Fields

        private string subject;
        private string slotText;
        /// <summary>
        /// Index of the destination slot. It is the only stored value that Execute and ToCode use.
        /// </summary>
        private int slotIndex;

        #endregion

        #region Constructors

        public AppointmentItemDragToTimeSlotAction()
            : base()
        {

        }

        /// <summary>
        /// The parameter order is subject, slotIndex, slotText, while the fields are declared as
        /// subject, slotText, slotIndex.
        /// </summary>
        public AppointmentItemDragToTimeSlotAction( FrameworkElement target, string subject, int slotIndex, string slotText )
            : base( "appointmentitem", typeof( AppointmentItem ), target )
        {
            this.subject = subject;
            this.slotIndex = slotIndex;
            this.slotText = slotText;
        }

        #endregion

        #region Properties

        [ DataMember( Name = "AppointmentItemSubject" ) ]
        [ Description( "The subject value of the appointment item." ) ]
        [ Category( "Execution" ) ]
        [ ReadOnly( true ) ]
        public string AppointmentItemSubject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        /// <summary>
        /// This is the only editable member here, and its setter raises OnPropertyChanged. The
        /// ReadOnly subject and text setters do not.
        /// </summary>
        [ Description( "The index of the time slot item." ) ]
        [ Category( "Execution" ) ]
        [ DataMember( Name = "TimeSlotIndex" ) ]
        [ DataDriven ]
        public int TimeSlotIndex
        {
            get
            {
                return slotIndex ;
            }
            set
            {
                slotIndex= value;
                OnPropertyChanged( "TimeSlotIndex" );
            }
        }

        /// <summary>
        /// Editing TimeSlotIndex does not update this text, so Description keeps showing the slot
        /// text captured at construction.
        /// </summary>
        [ Description( "The text of the time slot item." ) ]
        [ Category( "Execution" ) ]
        [ ReadOnly( true ) ]
        [ DataMember( Name = "TimeSlotText" ) ]
        public string TimeSlotText
        {
            get
            {
                return slotText;
            }
            set
            {
                slotText = value;
            }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                // Example: subject "Lunch" and slot text "12:00" give "item 'Lunch' drag to slot
                // '12:00'.".
                return string.Format( "item '{0}' drag to slot '{1}'.", AppointmentItemSubject, TimeSlotText );
            }
        }

        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            // No range check on TimeSlotIndex is done here; the value goes straight to
            // DragToTimeSlot.
            AppointmentItem item = ControlElement.CastAs<AppointmentItem>();
            item.DragToTimeSlot( TimeSlotIndex );            
        }

        /// <summary>
        /// Passes "DragToTimeSlot" with the current index, matching the call Execute makes.
        /// </summary>
        public override void ToCode()
        {
            ToCodeTargetInvokeMethod( "DragToTimeSlot", TimeSlotIndex );
        }

        #endregion
    }
}
