/*
 * Verifies a RadButton's button type against an expected RadButtonControlType, and the outcome is
 * inverted when IsOrIsNot is set to IsNot. ExtractData puts the live ButtonType of the wrapped
 * RadButton into the value store under "ButtonType". Verify reads that key back and compares it
 * with the ButtonType property, which the constructor or the setter supplies. ToCode and
 * GetQuickTasks offer the same check to code generation and to the quick task list.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
	[Serializable]
	[DataContract(Name="ButtonTypeNewVerificationDescriptor",Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadButton")]
	public class ButtonTypeNewVerificationDescriptor :	IsOrIsNotVerificationDescriptor
	{
      
	    private RadButtonControlType type;

	    public ButtonTypeNewVerificationDescriptor()
		{

		}

		/// <summary>
		/// Registers RadButton under ControlName so the descriptor targets that control type. The
		/// parameterless constructor skips this and leaves type at its enum default.
		/// </summary>
		public ButtonTypeNewVerificationDescriptor(Element radButton, RadButtonControlType expected)
			: base("RadButton", radButton)
        {
            type = expected;
		    TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
		}

		[DataMember(Name = "ButtonType")]
		[DataDriven]
		[Description("Current RadButton type.")]
		[Category("Behavior")]
		[SentenceParam("", IsExtractedValue = true)]
       public RadButtonControlType ButtonType
        {

            get
            {
                return type;
            }
            set
            {
                type = value;
                OnPropertyChanged("ButtonType");
            }
        }



		

		protected override string Description
		{
			get
			{

				// An extraction step shows only the word "type"; otherwise the expected value is
				// appended, as in "type is: X.".
				if (this.StepType == AutomationDescriptorType.Extraction)
					return "type";
					
				return String.Format("type is: {0}.",
					ButtonType.ToString());
			}
		}

		protected override string FailureMessage
		{
			get
			{
				return "RadButtonType verification failed.";
			}
		}


	    #region Methods (4)


        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ButtonType", ControlElement.As<RadButton>().ButtonType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // IsOrIsNot decides whether equal or different types pass.
            RadButtonControlType actual = this.ButtonType, expected;
            // The local named expected receives the live value read from the store, and actual
            // holds the property value. Because == is symmetric, the comparison gives the same
            // result either way.
            expected = dataStore.GetValue<RadButtonControlType>("ButtonType");

            return new VerificationResult((expected == actual) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }



        public override void ToCode()
        {


            // "ButtonType" names the RadButton property handed to the base ToCode, together with
            // the enum type and the expected value.
            this.ToCode(typeof(RadButton), "ButtonType", typeof(RadButtonControlType),
                this.ButtonType);

        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonTypeNewQuickTask() };
        }

	    #endregion Methods 




	}
}
