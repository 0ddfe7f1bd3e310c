/*
 * Records and replays resizing a scheduler appointment item by a number of time slots, from either
 * its start edge or its end edge. RectangleName holds the resize handle's name, "PART_ResizeStart"
 * or "PART_ResizeEnd". That name picks both the AppointmentItem method Execute calls and the
 * method name ToCode passes. SlotCount is the signed slot count given to either method, and the
 * subject and slot text feed only Description.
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
    /// Defines the resize to time slot action to perform against the RadScheduler control AppointmentItem.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerAppointmentItemResizeToTimeSlotAction" ) ]    
    public class AppointmentItemResizeToTimeSlotAction : RadControlActionDescriptor
    {
        #region Fields

        private string subject;
        private string slotText;
        /// <summary>
        /// Name of the resize handle. Execute, ToCode and Description all branch on it by exact
        /// string match.
        /// </summary>
        private string rectName;
        /// <summary>
        /// Signed count of slots. Its sign only chooses "back" or "forward" in Description; the
        /// value itself is passed unchanged to the resize call.
        /// </summary>
        private int slotCount;

        #endregion

        #region Constructors

        public AppointmentItemResizeToTimeSlotAction()
            : base()
        {

        }

        /// <summary>
        /// Captures the handle name, subject, count and slot text as given. Fields are set
        /// directly, so no OnPropertyChanged is raised here.
        /// </summary>
        public AppointmentItemResizeToTimeSlotAction( FrameworkElement target, string rectName, string subject, int slotCount, string slotText )
            : base( "appointmentitem", typeof( AppointmentItem ), target )
        {
            this.rectName = rectName;
            this.subject = subject;
            this.slotCount = slotCount;
            this.slotText = slotText;
        }

        #endregion

        #region Properties

        /// <summary>
        /// ReadOnly marks this as not editable in property grids. Only SlotCount can be edited, and
        /// only SlotCount raises OnPropertyChanged.
        /// </summary>
        [ Description( "The name of the appointment item rectangle to resize." ) ]
        [ Category( "Execution" ) ]
        [ ReadOnly( true ) ]
        [ DataMember( Name = "RectangleName" ) ]
        public string RectangleName
        {
            get
            {
                return rectName;
            }
            set
            {
                rectName = value;
            }
        }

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

        [ Description( "The slot count value to resize the appointment with." ) ]
        [ Category( "Execution" ) ]
        [ DataMember( Name = "SlotCount" ) ]
        [ DataDriven ]
        public int SlotCount
        {
            get
            {
                return slotCount;
            }
            set
            {
                slotCount = value;
                OnPropertyChanged( "SlotCount" );
            }
        }
        
        /// <summary>
        /// Text of the slot captured at construction. Editing SlotCount does not update it.
        /// </summary>
        [ Description( "The text of the time slot the appointment will be resized to." ) ]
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
                // Negative counts read as "back", while zero and positive counts read as
                // "forward".
                string back = SlotCount < 0 ? "back" : "forward";

                // Any name other than "PART_ResizeStart" is described as "end". Example:
                // "PART_ResizeStart", SlotCount -2, subject "Call" and slot text "9:00" give "item
                // 'Call' resize back from start to slot '9:00'.".
                string resizeVar = RectangleName.Equals( "PART_ResizeStart" ) ? "start" : "end";
                return string.Format( "item '{0}' resize {1} from {2} to slot '{3}'.", 
                    AppointmentItemSubject, back, resizeVar, TimeSlotText );
            }
        }

        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            AppointmentItem item = ControlElement.CastAs<AppointmentItem>();

            // Case labels are exact and case-sensitive, and a name matching neither label runs no
            // resize.
            switch ( RectangleName )
            {
                case "PART_ResizeStart" :
                    item.ResizeFromStart( SlotCount ); 
                    break;

                case "PART_ResizeEnd" :
                    item.ResizeFromEnd( SlotCount );
                    break;
            }
        }

        public override void ToCode()
        {
            // Mirrors the switch in Execute, so the method name passed matches the call Execute
            // makes for the same RectangleName.
            string method = string.Empty;

            switch ( RectangleName )
            {
                case "PART_ResizeStart" :
                    method = "ResizeFromStart"; 
                    break;

                case "PART_ResizeEnd" :
                    method = "ResizeFromEnd";
                    break;
            }

            ToCodeTargetInvokeMethod( method, SlotCount );
        }

        #endregion
    }
}
