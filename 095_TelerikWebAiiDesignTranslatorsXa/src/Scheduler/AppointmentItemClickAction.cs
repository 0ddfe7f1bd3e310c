/*
 * Records and replays a Select or Delete action on a scheduler appointment item, storing the
 * chosen ActionType together with the item's subject. Execute casts the target to AppointmentItem
 * and calls the method for that type. ToCode passes the type's name, and Description builds a
 * label from the subject and the type. Only ActionType raises OnPropertyChanged when set; the
 * subject is a read-only display value.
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
    /// Defines the click action to perform against the RadScheduler control AppointmentItem.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerAppointmentItemClickAction" ) ]    
    public class AppointmentItemClickAction : RadControlActionDescriptor
    {
        #region Fields

        private AppointmentItemActionType actionType;
        /// <summary>
        /// Subject text of the item, used only in Description. The item itself always comes from
        /// ControlElement, never from this text.
        /// </summary>
        private string subject;
        #endregion

        #region Constructors

        public AppointmentItemClickAction()
            : base()
        {

        }

        public AppointmentItemClickAction( FrameworkElement target, AppointmentItemActionType actionType, string subject )
            : base( "appointmentitem", typeof( AppointmentItem ), target )
        {
            this.actionType = actionType;
            this.subject = subject;
        }

        #endregion

        #region Properties

        /// <summary>
        /// DataMember names are the serialized names. Renaming the property keeps saved steps
        /// loading, but changing the Name here means saved values no longer bind to it.
        /// </summary>
        [ DataMember( Name = "ActionType" ) ]
        [ Description( "The appointment item action type." ) ]
        [ Category( "Execution" ) ]
        [DataDriven]
        public AppointmentItemActionType ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                actionType = value;
                OnPropertyChanged( "ActionType" );
            }
        }

        /// <summary>
        /// ReadOnly marks the property as not editable in property grids. Its setter raises no
        /// OnPropertyChanged.
        /// </summary>
        [ DataMember(Name="AppointmentItemSubject") ]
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

        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                // Example: subject "Review" with Delete gives "item 'Review' 'Delete' action.".
                return string.Format( "item '{0}' '{1}' action.", AppointmentItemSubject, ActionType.ToString() );
            }
        }

        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            AppointmentItem item = ControlElement.CastAs<AppointmentItem>();

            // Select and Delete each call the AppointmentItem method of the same name. Any other
            // value does nothing.
            switch ( ActionType )
            { 
                case AppointmentItemActionType.Select:
                    {
                        item.Select();
                    }
                    break;

                case AppointmentItemActionType.Delete:
                    {
                        item.Delete();
                    }
                    break;

                default:
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes the enum member name, such as "Select", as the method to invoke. That is the same
        /// name Execute calls, so renaming an enum member changes what ToCode produces.
        /// </summary>
        public override void ToCode()
        {
            ToCodeTargetInvokeMethod( ActionType.ToString() );
        }

        #endregion
    }
}
