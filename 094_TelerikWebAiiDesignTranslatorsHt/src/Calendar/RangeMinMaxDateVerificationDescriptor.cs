using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Represents the automation action that verifies if the RadCalendar Min/Max date is equal to the given value.
    /// </summary>
    [Serializable()]
    [DataContract( Name = "RangeMinMaxDateVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar" )]
    [Sentence( "Range Min or Max Date", "Range {DateType} date {IsOrIsNot} {MinMaxDate}" )]
    public class RangeMinMaxDateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields (2) 
        private RangeDateType type;
        private DateTime minOrMaxDate;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Creates new instance of the action.
        /// </summary>
        public RangeMinMaxDateVerificationDescriptor( Element radCalendar, RangeDateType type, bool value, DateTime minMaxDate )
            : base( radCalendar )
        {
            // The date type picks which live range bound ExtractData reads and which property name
            // ToCode emits.
            this.type = type;
            // A true value means the check passes when the bound equals MinMaxDate; false inverts
            // it.
            this.IsOrIsNot = (value == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot );
            minOrMaxDate = minMaxDate;
            // Both constructors register the control type, so a descriptor rebuilt through the
            // parameterless constructor still targets RadCalendar.
            TargetsCustomControlTypes.Add( ControlName, typeof( RadCalendar ) );
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RangeMinMaxDateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add( ControlName, typeof( RadCalendar ) );
        }

        #endregion Constructors 

        #region Properties (8) 

        /// <summary>
        /// Gets or sets the max or min date.
        /// </summary>
        [Category( "Behavior" )]
        [DataMember]
        [Description( "The date type." )]
        [SentenceParam( "Min/Max?", IsExtractedValue = true )]
        public RangeDateType DateType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged( "DateType" );
            }
        }
        
        /// <summary>
        /// Gets or sets the Min/Max date.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "The Min or Max date." )]
        [DataMember( Name = "MinMaxDate" )]
        [SentenceParam( "date?", IsExtractedValue = true )]
        [DataDriven()]
        public DateTime MinMaxDate
        {
            get { return minOrMaxDate; }
            set
            {
                minOrMaxDate = value;
                OnPropertyChanged( "MinMaxDate" );
            }
        }

        /// <summary>
        /// Gets whether the sentence description supports value extraction.
        /// </summary>
        public override bool SupportsExtraction
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the description of the action to be performed.
        /// </summary>
        protected override string Description
        {
            get
            {
                if( StepType == AutomationDescriptorType.Wait )
                {
                    // DateType.ToString() is spliced into the property name, so Min yields
                    // "RangeMinDate" and Max yields "RangeMaxDate".
                    return string.Format( " Range{0}Date property", DateType.ToString() );
                }
                else
                {
                    // The date is shown in short form only; any time part of MinMaxDate is still
                    // compared in Verify but does not appear here.
                    return string.Format( " Range{0}Date property {1} set to '{2}'.",
                        DateType.ToString(),
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                        MinMaxDate.ToShortDateString() );
                }
            }
        }

        /// <summary>
        /// Gets the message that is displayed when verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format( "RadCalendar: Range{0}Date verification failed", DateType.ToString() ); }
        }

        #endregion Properties 

        #region Methods (7) 

        /// <summary>
        /// Gets the list of the available quick tasks for this action.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // No quick tasks are offered for this check.
            return new IQuickTask[]{
            };
        }


        /// <summary>
        /// Performs the extraction.
        /// </summary>
        public override void ExtractData( IAutomationHost targetHost, DescriptorValueStore dataStore )
        {
            RadCalendar rd = this.ControlElement.As<RadCalendar>();
            // The key "DateType" holds the extracted date, not the enum; Verify reads the same
            // key. A value outside Min and Max stores nothing under that key.
            switch( DateType )
            {
                case RangeDateType.Min:
                    dataStore.Add( "DateType", rd.RangeMinDate );
                    break;

                case RangeDateType.Max:
                    dataStore.Add( "DateType", rd.RangeMaxDate );
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Performs the verification.
        /// </summary>
        public override VerificationResult Verify( DescriptorValueStore dataStore )
        {
            DateTime existingDate = dataStore.GetValue<DateTime>( "DateType" );
            // MinMaxDate is data driven, so the expected date may come from a bound data source
            // instead of the recorded value.
            DateTime newDate = this.BindData<DateTime>( "MinMaxDate" );

            return GenerateVerificationResult( existingDate, newDate );
        }

        /// <summary>
        /// Generates the code that corresponds to this action.
        /// </summary>
        public override void ToCode()
        {
            // The emitted property name must match the RadCalendar property, which relies on the
            // enum names being exactly Min and Max.
            this.ToCode( typeof( RadCalendar ), "Range" + DateType.ToString() + "Date", typeof( DateTime ), this.BindDataCode( "MinMaxDate" ) );
        }

        ///<summary>
        /// Called by infrastructure to get the extended editor info.
        ///</summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadCalendar rd = this.ControlElement.As<RadCalendar>();
            List<DateTime> dates = new List<DateTime>();
            // Both bounds are offered to the editor, max first then min, as candidate values for
            // MinMaxDate.
            dates.Add( rd.RangeMaxDate );
            dates.Add( rd.RangeMinDate );
            
            valueStore.Add( "MinMaxDate", dates );
        }


        /// <summary>
        /// Called by infrastructure when a parameter is changed.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Only a live descriptor can read the control, so with none the expected date keeps
            // its previous value.
            if (context.HasLiveDescriptor && param.Property.Name == "DateType" )
            {
                RadCalendar rd = this.ControlElement.As<RadCalendar>();
                // Switching Min/Max in the editor refills the date with the current live bound so
                // the sentence starts out true.
                switch( (RangeDateType)param.Value )
                {
                    case RangeDateType.Min:
                        context.Params[ "MinMaxDate" ].Value = rd.RangeMinDate;
                        break;

                    case RangeDateType.Max:
                        context.Params[ "MinMaxDate" ].Value = rd.RangeMaxDate;
                        break;

                    default:
                        break;
                }
            }
        }

        ///<summary>
        /// Called by infrastructure when the the sentence is loaded.
        ///</summary>
        public void OnSentenceLoad(Sentence context)
        {
            // IsOrIsNot is pushed before DateType so the sentence shows the stored values rather
            // than defaults.
            context.Params["IsOrIsNot"].Value = this.IsOrIsNot;
            context.Params["DateType"].Value = this.DateType;
        }


        #endregion Methods 
    }
}
