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
	///<summary>
	/// TimeViewVisibleVerificationDescriptor
	///</summary>
    [Serializable()]
    [DataContract( Name = "TimeViewVisibleVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar" )]
    public class TimeViewVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors (2) 

        /// <summary>
        /// Creates new instance of the action.
        /// </summary>
        public TimeViewVisibleVerificationDescriptor( Element radPicker, bool value )
            : base( "RadPicker", radPicker )
        {
            // The "RadPicker" name passed to the base constructor is also used as the ControlName
            // registered on the next line.
            IsOrIsNot = (value == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot );
            // The parameterless constructor registers no target type.
            TargetsCustomControlTypes.Add( ControlName, typeof( RadPicker ) );
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeViewVisibleVerificationDescriptor()
        {
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Gets the description of the action to be performed.
        /// </summary>
        protected override string Description
        {
            get {
                if( StepType == AutomationDescriptorType.Wait )
                {
                    return "Picker's TimeView popup visibility";
                }
                else
                {
                    return string.Format( "Picker's TimeView popup {0} visible",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not" );
                } 
            }
        }

        /// <summary>
        /// Gets the message that is displayed when verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RadTimePicker: timeview popup visibility verification failed."; }
        }

        #endregion Properties 

        #region Methods (5) 

        /// <summary>
        /// Gets the list of the available quick tasks for this action.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
                new TimeViewVisibleQuickTask()
            };
        }


        /// <summary>
        /// Performs the extraction.
        /// </summary>
        public override void ExtractData( IAutomationHost targetHost, DescriptorValueStore dataStore )
        {
            // The live IsTimePopupVisible flag is stored under the same key that Verify reads.
            bool result = this.ControlElement.As<RadPicker>().IsTimePopupVisible;
            dataStore.Add("IsTimePopupVisible", result);
        }


        /// <summary>
        /// Performs the verification.
        /// </summary>
        public override VerificationResult Verify( DescriptorValueStore dataStore )
        {
            //Get the extracted value
            bool result = dataStore.GetValue<bool>("IsTimePopupVisible");

            //Get the not persisted value
            bool expectedResult =  IsOrIsNot == SimpleBooleanLogic.Is;

            //Use base verificaition
            return GenerateVerificationResult( result, expectedResult );
        }

        /// <summary>
        /// Generates the code that corresponds to this action.
        /// </summary>
        public override void ToCode()
        {
            // The generated code checks the picker's IsTimePopupVisible against the Is/IsNot
            // choice.
            this.ToCode( typeof( RadPicker ), "IsTimePopupVisible");
        }

        #endregion Methods 
    }
}
