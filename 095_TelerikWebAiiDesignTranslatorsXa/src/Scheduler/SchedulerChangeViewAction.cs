/*
 * Records and replays switching a RadScheduler to another view type. The target is tagged
 * "radscheduler" and typed RadScheduler. Execute casts ControlElement to that type and calls
 * ChangeView with ViewType, and ToCode passes "ChangeView" with the same value. Description shows
 * the view type's name.
 */
using System;

using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.ComponentModel;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
using SchedulerViewType = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerViewType;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    /// <summary>
    /// Defines the change view action to perform against the RadScheduler control.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadSchedulerChangeViewAction" ) ]    
    public class SchedulerChangeViewAction : RadControlActionDescriptor
    {
        #region Fields

        private SchedulerViewType viewType;

        #endregion

        #region Constructors

        public SchedulerChangeViewAction()
            : base()
        {

        }

        /// <summary>
        /// Stores the view type directly in the field, so no OnPropertyChanged is raised during
        /// construction.
        /// </summary>
        public SchedulerChangeViewAction( FrameworkElement target, SchedulerViewType viewType )
            : base( "radscheduler", typeof( RadScheduler ), target )
        {
            this.viewType = viewType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is the action's only parameter, and its setter raises OnPropertyChanged. The
        /// DataMember name "ViewType" is what saved steps bind to.
        /// </summary>
        [ Description( "The scheduler view type to change to." ) ]
        [ Category( "Execution" ) ]
        [ DataMember( Name="ViewType") ]
        [ DataDriven ]
        public SchedulerViewType ViewType
        {
            get
            {
                return viewType;
            }
            set
            {
                viewType = value;
                OnPropertyChanged( "ViewType" );
            }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                // Example: a ViewType member named Day gives "change view to 'Day'.".
                return string.Format( "change view to '{0}'.", ViewType.ToString() );
            }
        }

        public override void Execute( ArtOfTest.WebAii.Silverlight.IApplication appHost )
        {
            RadScheduler scheduler = ControlElement.CastAs<RadScheduler>();
            scheduler.ChangeView( ViewType );
        }

        public override void ToCode()
        {
            // Passes the enum value itself, not its name as the click actions do.
            ToCodeTargetInvokeMethod( "ChangeView", ViewType );
        }

        #endregion
    }
}
