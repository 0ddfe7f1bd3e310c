/*
 * Records and replays opening a day from the header of a scheduler timeline presenter by its
 * index. The target is tagged "schedulerpresenter" and typed SchedulerTimelinePresenter. Execute
 * casts ControlElement to that type and calls OpenHeaderDay with DayIndex, and ToCode passes
 * "OpenHeaderDay" with the same index. DayText is kept only for the Description label.
 */
using System;

using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.ComponentModel;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
using SchedulerTimelinePresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerTimelinePresenter;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    /// <summary>
    /// Defines the OpenHeaderDay action to perform against the RadScheduler control timeline presenter.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerTimelinePresenterOpenHeaderDayAction" ) ]    
    public class SchedulerTimelinePresenterOpenHeaderDayAction : RadControlActionDescriptor
    {
        #region Fields

        /// <summary>
        /// Day index, the only value Execute and ToCode use.
        /// </summary>
        private int index;
        /// <summary>
        /// Display text of the day. Editing DayIndex leaves it unchanged, so the label keeps
        /// showing the day captured at construction.
        /// </summary>
        private string text;

        #endregion

        #region Constructors

        public SchedulerTimelinePresenterOpenHeaderDayAction()
            : base()
        {

        }

        /// <summary>
        /// The month and week presenter actions use the same tag; only the type argument differs.
        /// </summary>
        public SchedulerTimelinePresenterOpenHeaderDayAction( FrameworkElement target, int index, string text )
            : base( "schedulerpresenter", typeof( SchedulerTimelinePresenter ), target )
        {
            this.index = index;
            this.text = text;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Editable, and raises OnPropertyChanged on set. DayText is ReadOnly and raises nothing.
        /// </summary>
        [ Description( "The index of timeline day to open." ) ]
        [ Category( "Execution" ) ]
        [ DataMember( Name = "DayIndex" ) ]
        [ DataDriven ]
        public int DayIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged( "DayIndex" );
            }
        }

        [ Description( "The text of timeline day to open." ) ]
        [ Category( "Execution" ) ]
        [ ReadOnly( true ) ]
        [ DataMember( Name = "DayText" ) ]
        public string DayText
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
                // Example: DayText "Mon 5" gives "Open header day 'Mon 5'.".
                return string.Format( "Open header day '{0}'.", DayText );
            }
        }

        /// <summary>
        /// No range check on DayIndex is done here; the value goes straight to OpenHeaderDay.
        /// </summary>
        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            SchedulerTimelinePresenter presenter = ControlElement.CastAs<SchedulerTimelinePresenter>();
            presenter.OpenHeaderDay( DayIndex );
        }

        public override void ToCode()
        {
            // Passes "OpenHeaderDay" with the current index, matching the call Execute makes.
            ToCodeTargetInvokeMethod( "OpenHeaderDay", DayIndex );
        }

        #endregion
    }
}
