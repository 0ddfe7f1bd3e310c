/*
 * Records and replays opening a week from a scheduler month presenter by its index. The target is
 * tagged "schedulerpresenter" and typed SchedulerMonthPresenter. Execute casts ControlElement to
 * that type and calls OpenWeek with WeekIndex, and ToCode passes "OpenWeek" with the same index.
 * WeekText is stored only for the Description label.
 */
using System;

using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.ComponentModel;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
using SchedulerMonthPresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerMonthPresenter;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    /// <summary>
    /// Defines the click action to perform against the RadScheduler control month presenter.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerMonthPresenterOpenWeekAction" ) ]    
    public class SchedulerMonthPresenterOpenWeekAction : RadControlActionDescriptor
    {
        #region Fields

        /// <summary>
        /// Week index, the only value Execute and ToCode use.
        /// </summary>
        private int index;
        /// <summary>
        /// Display text of the week. Editing WeekIndex leaves it unchanged, so the label keeps
        /// showing the week captured at construction.
        /// </summary>
        private string text;

        #endregion

        #region Constructors

        public SchedulerMonthPresenterOpenWeekAction()
            : base()
        {

        }

        /// <summary>
        /// The week and timeline presenter actions use the same tag; only the type argument
        /// differs.
        /// </summary>
        public SchedulerMonthPresenterOpenWeekAction( FrameworkElement target, int index, string text )
            : base( "schedulerpresenter", typeof( SchedulerMonthPresenter ), target )
        {
            this.index = index;
            this.text = text;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Editable, and raises OnPropertyChanged on set. WeekText is ReadOnly and raises nothing.
        /// </summary>
        [ Description( "The index of the week to open from the month." ) ]
        [ Category( "Execution" ) ]
        [ DataMember( Name = "WeekIndex" ) ]
        [ DataDriven ]
        public int WeekIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged( "WeekIndex" );
            }
        }

        [ Description( "The text of the week to open from the month." ) ]
        [ Category( "Execution" ) ]
        [ ReadOnly( true ) ]
        [ DataMember( Name = "WeekText" ) ]
        public string WeekText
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
                // Example: WeekText "Week 3" gives "Open week 'Week 3'.".
                return string.Format( "Open week '{0}'.", WeekText );
            }
        }

        /// <summary>
        /// No range check on WeekIndex is done here; the value goes straight to OpenWeek.
        /// </summary>
        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            SchedulerMonthPresenter presenter = ControlElement.CastAs<SchedulerMonthPresenter>();
            presenter.OpenWeek( WeekIndex );
        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod( "OpenWeek", WeekIndex );
        }

        #endregion
    }
}
