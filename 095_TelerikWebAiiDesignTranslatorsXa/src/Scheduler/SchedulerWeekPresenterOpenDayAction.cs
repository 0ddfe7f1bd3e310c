/*
 * Records and replays opening a day from a scheduler week presenter by its index. The target is
 * tagged "schedulerpresenter" and typed SchedulerWeekPresenter. Execute casts ControlElement to
 * that type and calls OpenDay with DayIndex, and ToCode passes "OpenDay" with the same index.
 * DayText is kept only for the Description label.
 */
using System;

using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.ComponentModel;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
using SchedulerWeekPresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerWeekPresenter;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    /// <summary>
    /// Defines the open day action to perform against the RadScheduler control week presenter.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerWeekPresenterOpenDayAction" ) ]    
    public class SchedulerWeekPresenterOpenDayAction : RadControlActionDescriptor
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

        public SchedulerWeekPresenterOpenDayAction()
            : base()
        {

        }

        /// <summary>
        /// The month and timeline presenter actions use the same tag; only the type argument
        /// differs.
        /// </summary>
        public SchedulerWeekPresenterOpenDayAction( FrameworkElement target, int index, string text )
            : base( "schedulerpresenter", typeof( SchedulerWeekPresenter ), target )
        {
            this.index = index;
            this.text = text;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Editable, and raises OnPropertyChanged on set. DayText is ReadOnly and raises nothing.
        /// </summary>
        [ Description( "The index of week day to open." ) ]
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

        [ Description( "The text of week day to open." ) ]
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
                // Example: DayText "Tuesday" gives "Open day 'Tuesday'.".
                return string.Format( "Open day '{0}'.", DayText );
            }
        }

        /// <summary>
        /// No range check on DayIndex is done here; the value goes straight to OpenDay.
        /// </summary>
        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            SchedulerWeekPresenter presenter = ControlElement.CastAs<SchedulerWeekPresenter>();
            presenter.OpenDay( DayIndex );
        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod( "OpenDay", DayIndex );
        }

        #endregion
    }
}
