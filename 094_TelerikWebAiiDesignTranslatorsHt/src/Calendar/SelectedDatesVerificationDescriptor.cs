using System;
using System.CodeDom;
using System.Collections;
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
    /// Represents the automation action that verifies if the selected dates are equal to the given values.
    /// </summary>
    [Serializable()]
    [DataContract( Name = "SelectedDatesVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar" )]
    public class SelectedDatesVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields (2) 

        private SelectedDateCollection selectedDates;
        private string selectedDatesString;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Creates new instance of the action.
        /// </summary>
        public SelectedDatesVerificationDescriptor( Element radCalendar, IList<DateTime> selectedDates )
            : base( radCalendar )
        {
            // A null list becomes an empty collection, so Description and ToCode never see a null.
            if( selectedDates == null )
            {
                this.selectedDates = new SelectedDateCollection();
            }
            else
            {
                // The passed dates are placed in a new SelectedDateCollection, keeping the
                // descriptor's collection separate from the caller's list object.
                this.selectedDates = new SelectedDateCollection( selectedDates );
            }
            TargetsCustomControlTypes.Add( ControlName, typeof( RadCalendar ) );
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectedDatesVerificationDescriptor()
        {
            selectedDates = new SelectedDateCollection();
        }

        #endregion Constructors 

        #region Properties (4) 

        /// <summary>
        /// Gets or sets the selected date.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "The Calendar selected dates." )]
        [DataMember( Name = "SelectedDates" )]
        [SentenceParam( "", IsExtractedValue = true )]
        public SelectedDateCollection SelectedDates
        {
            get { return selectedDates; }
            set
            {
                selectedDates = value;
                OnPropertyChanged( "SelectedDates" );
            }
        }

        /// <summary>
        /// Gets or sets the selected dates as a string.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "The Calendar selected dates string." )]
        [DataMember( Name="SelectedDatesString" )]
        [DataDriven()]
        public string SelectedDatesString
        {
            // The getter rebuilds the string from SelectedDates every time; the value set here is
            // stored but never returned by this getter.
            get { return GetDateString(SelectedDates); }
            set
            {
                selectedDatesString = value;
                OnPropertyChanged( "SelectedDatesString" );
            }
        }

        /// <summary>
        /// Gets whether the sentence description supports value extraction.
        /// </summary>
        public override bool SupportsExtraction
        {
            get { return true; }
        }
        protected override string Description
        {
            get
            {
                if( StepType == AutomationDescriptorType.Wait )
                {
                    return "selected dates";
                }
                else
                {
                    // One date reads "is", more than one reads "are"; an empty collection also
                    // reads "is" and prints ''.
                    string result = selectedDates.Count > 1 ? "s are" : " is";
                    return string.Format( "selected date{0}{1} '{2}'", result, IsOrIsNot == SimpleBooleanLogic.Is ? string.Empty : " not", GetDateString(selectedDates) );
                }
            }
        }


        /// <summary>
        /// Gets the message that is displayed when verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RadCalendar: Selected dates verification failed!"; }
        }

        #endregion Properties 

        #region Methods (6) 

        /// <summary>
        /// Gets the list of the available quick tasks for this action.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
               new SelectedDatesQuickTask()
            };
        }


        /// <summary>
        /// Performs the extraction.
        /// </summary>
        public override void ExtractData( IAutomationHost targetHost, DescriptorValueStore dataStore )
        {
            IList<DateTime> existingDates = this.ControlElement.As<RadCalendar>().SelectedDates;
            dataStore.Add( "SelectedDates", existingDates );
        }

        /// <summary>
        /// Performs the verification.
        /// </summary>
        public override VerificationResult Verify( DescriptorValueStore dataStore )
        {
            // Both sides are compared as joined short-date strings, so order matters and time
            // parts are dropped: two dates read "1/2/2020; 1/3/2020".
            string existingDates = GetDateString(dataStore.GetValue<IList<DateTime>>("SelectedDates"));
            // The expected value is the data-bound string, letting a data source supply dates in
            // the same "; " separated form.
            string result = this.BindData<string>( "SelectedDatesString" );

            return GenerateVerificationResult( existingDates, result );
        }

        /// <summary>
        /// Generates the code that corresponds to this action.
        /// </summary>
        public override void ToCode()
        {
            // The generated code rebuilds the expected collection inline and calls its Matches
            // method on the live SelectedDates.
            CodeSnippetExpression param = new CodeSnippetExpression( this.SelectedDates.InitializeCodeExpression() );
            this.ToCodeBoolMethod( typeof( RadCalendar ), "SelectedDates", "Matches", param );
        }

        /// <summary>
        /// Converts the in parameter Collection object to a string object.
        /// </summary>
        /// <param name="datesToConvert">The Collection to convert.</param>
        /// <returns>String object representing all the dates separated by semi-colon.</returns>
        private static string GetDateString(IList<DateTime> datesToConvert)
        {
            string dates = string.Empty;
            // Every date but the last gets a "; " suffix; an empty list returns an empty string.
            for (int i = 0, n = datesToConvert.Count; i < n; i++)
            {
                dates += i == n - 1 ? datesToConvert[i].ToShortDateString() : datesToConvert[i].ToShortDateString() + "; ";
            }
            return dates;
        }

        /// <summary>
        /// OnDeserializing event.
        /// </summary>
        [OnDeserializing()]
        void OnDeserializing( StreamingContext sc )
        {
            // Data contract deserialization skips constructors, so the collection is created here
            // before members are read in.
            selectedDates = new SelectedDateCollection();
        }

        #endregion Methods 
    }
}
