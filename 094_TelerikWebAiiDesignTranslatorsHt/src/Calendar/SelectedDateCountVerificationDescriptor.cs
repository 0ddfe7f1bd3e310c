using System;
using System.CodeDom;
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
    /// Represents the automation action that verifies if the selected dates count
    /// </summary>
    [Serializable()]
    [DataContract( Name = "SelectedDatesCountVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar" )]
    public class SelectedDateCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields (1) 
        private int count;

        #endregion Fields 
        #region Constructors (2) 

        /// <summary>
        /// Creates new instance of the action.
        /// </summary>
        public SelectedDateCountVerificationDescriptor( Element radCalendar, int count )
            : base( radCalendar )
        {
            // The parameterless constructor does not register the RadCalendar target type; only
            // this constructor does.
            this.count = count;
            TargetsCustomControlTypes.Add( ControlName, typeof( RadCalendar ) );
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectedDateCountVerificationDescriptor()
        {
        }

        #endregion Constructors 

        #region Properties (5) 

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "The selected date count." )]
        [DataMember( Name="DateCount" )]
        [SentenceParam( "", IsExtractedValue = true )]
        [DataDriven()]
        public int DateCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged( "DateCount" );
            }
        }

        /// <summary>
        /// Gets the description of the action to be performed.
        /// </summary>
        protected override string Description
        {
            get {
                if( StepType == AutomationDescriptorType.Wait )
                {
                    return "selected date count";
                }
                else
                {
                    // A count of zero is described as "no dates are selected" whatever the compare
                    // type is.
                    if( count == 0 )
                    {
                        return string.Format( "no dates are selected.");
                    }
                    // For example a compare type of GreaterThan and count 3 yields "selected date
                    // count 'GreaterThan' '3'.".
                    return string.Format( "selected date count '{0}' '{1}'.", CompareType, count.ToString() );
                } 
            }
        }

        /// <summary>
        /// Gets the message that is displayed when verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format( "{0}: selected date count '{1}' verification failed.", "RadCalendar", CompareType ); }
        }

        #endregion Properties 
        #region Methods (5) 

        /// <summary>
        /// Gets the list of the available quick tasks for this action.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
                new SelectedDateCountQuickTask()
 
          
            };
        }


        /// <summary>
        /// Performs the extraction.
        /// </summary>
        public override void ExtractData( IAutomationHost targetHost, DescriptorValueStore dataStore )
        {
            
            // Only the number of selected dates is extracted; which dates are selected is ignored.
            int existingDateCount = this.ControlElement.As<RadCalendar>().SelectedDates.Count;
            dataStore.Add( "DateCount", existingDateCount ); 
        }

        /// <summary>
        /// Performs the verification.
        /// </summary>
        public override VerificationResult Verify( DescriptorValueStore dataStore )
        {
            int existingDateCount = dataStore.GetValue<int>( "DateCount" );
            // DateCount is data driven, so the expected count may come from bound data rather than
            // the recorded field.
            int newDateCount = this.BindData<int>( "DateCount" );

            return GenerateVerificationResult( existingDateCount, newDateCount );
        }

        /// <summary>
        /// Generates the code that corresponds to this action.
        /// </summary>
        public override void ToCode()
        {
            // The generated code compares SelectedDates.Count against DateCount using the chosen
            // compare type.
            this.ToCode( typeof( RadCalendar ), "SelectedDates.Count", "DateCount", true );
        }

        #endregion Methods 
    }
}
