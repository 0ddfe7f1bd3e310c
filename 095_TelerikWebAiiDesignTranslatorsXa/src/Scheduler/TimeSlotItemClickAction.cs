/*
 * Records and replays one of three actions on a scheduler time slot item: OpenDay, Select or
 * ShowAllAppointments. ActionType picks the TimeSlotItem method Execute calls after casting
 * ControlElement. ToCode passes the type's name, which is the name of that same method. Text is
 * the slot's display label and is used only in Description.
 */
using System;

using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.ComponentModel;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
using TimeSlotItem = Telerik.WebAii.Controls.Xaml.Scheduler.TimeSlotItem;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    /// <summary>
    /// Defines the click action to perform against the RadScheduler control TimeSlotItem.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerTimeSlotItemClickAction" ) ]    
    public class TimeSlotItemClickAction : RadControlActionDescriptor
    {
        #region Fields

        private TimeSlotActionType actionType;
        /// <summary>
        /// Slot label. The slot itself always comes from ControlElement, never from this text.
        /// </summary>
        private string text;
        #endregion

        #region Constructors

        public TimeSlotItemClickAction()
            : base()
        {

        }

        /// <summary>
        /// Tagged "schedulerpresenter" like the presenter actions, but typed TimeSlotItem.
        /// </summary>
        public TimeSlotItemClickAction( FrameworkElement target, TimeSlotActionType actionType, string text )
            : base( "schedulerpresenter", typeof( TimeSlotItem ), target )
        {
            this.actionType = actionType;
            this.text = text;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Editable, and raises OnPropertyChanged on set. Text is ReadOnly and raises nothing.
        /// </summary>
        [ Description( "The time slot action type." ) ]
        [ Category( "Execution" ) ]
        [ DataMember( Name = "ActionType" ) ]
        [ DataDriven ]
        public TimeSlotActionType ActionType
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
        /// The DataMember name "Text" is what saved steps bind to. Renaming only the property keeps
        /// them loading.
        /// </summary>
        [ Description( "The text of the time slot." ) ]
        [ Category( "Execution" ) ]
        [ DataMember( Name = "Text" ) ]
        [ ReadOnly( true ) ]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                // Example: Text "10:30" with Select gives "slot '10:30' 'Select' action.".
                return string.Format( "slot '{0}' '{1}' action.", Text, ActionType.ToString() );
            }
        }

        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            TimeSlotItem item = ControlElement.CastAs<TimeSlotItem>();

            // Each of the three handled members calls the TimeSlotItem method of the same name.
            // Any other value does nothing.
            switch ( ActionType )
            {
                case TimeSlotActionType.OpenDay:
                    {
                        item.OpenDay();
                    }
                    break;

                case TimeSlotActionType.Select:
                    {
                        item.Select();
                    }
                    break;

                case TimeSlotActionType.ShowAllAppointments:
                    {
                        item.ShowAllAppointments();
                    }
                    break;

                default:
                    {
                    }
                    break;
            }
        }

        public override void ToCode()
        {
            // Passes the enum member name, such as "ShowAllAppointments", as the method name. It
            // matches the method Execute calls, so renaming an enum member changes what ToCode
            // produces.
            ToCodeTargetInvokeMethod( ActionType.ToString() );
        }

        #endregion
    }
}
