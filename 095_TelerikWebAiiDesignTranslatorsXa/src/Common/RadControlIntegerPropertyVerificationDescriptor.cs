namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml;


	#region RadControlIntegerPropertyVerificationDescriptor

	/// <summary>
	/// A RadControl Integer property verification descriptor
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadControlIntegerPropertyVerificationDescriptor")]
	public abstract class RadControlIntegerPropertyVerificationDescriptor : RadControlPropertyVerificationDescriptor
	{
		#region Constructors / Initializers

		/// <summary>
		/// Constructs a new RadControlIntegerPropertyVerificationDescriptor
		/// </summary>
		protected RadControlIntegerPropertyVerificationDescriptor(string key, Type controlType) : base(key, controlType) { }

		/// <summary>
		/// Constructs a new RadControlIntegerPropertyVerificationDescriptor
		/// </summary>
		protected RadControlIntegerPropertyVerificationDescriptor(string key, FrameworkElement element, object value,
			Type controlType, string propertyName) : this(key, element, value, controlType, propertyName, null) { }

		/// <summary>
		/// Constructs a new RadControlIntegerPropertyVerificationDescriptor
		/// </summary>
		protected RadControlIntegerPropertyVerificationDescriptor(string key, FrameworkElement element, object value,
			Type controlType, string propertyName, string propertyDescription) : base(key,
				element, value, controlType, propertyName, propertyDescription, IntegerComparer.Instance,
				IntegerComparer.Equal)
		{ }

		#endregion

		#region Public Properties

		/// <summary>
		/// Represents the expected value of the property
		/// </summary>
		[DataMember(Name = "Value")]
		[Description("Represents the expected value of the property.")]
		[SentenceParam("value?", IsExtractedValue = true)]
		[DataDriven]
		[Category("Verification")]
		public int Value
		{
			// ExpectedValue is stored as an object, for example after deserialization, so it is
			// parsed through its string form.
			get
			{
				object expectedValue = this.ExpectedValue;
				if (expectedValue == null)
				{
					// A missing expected value reads as -1 instead of throwing.
					return -1;
				}
				// Throws FormatException if the stored text is not a whole number, for example
				// "3.5".
				return int.Parse(expectedValue.ToString());
			}
			set
			{
				// Assigning the int here boxes it into ExpectedValue, which the getter then parses
				// back through ToString.
				this.ExpectedValue = value;
				this.OnPropertyChanged("Value");
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Verifies the descriptor
		/// </summary>
		/// <param name="dataStore">The data containing the stored values</param>
		/// <returns>The verification result</returns>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// The actual value was stored under PropertyName earlier, so the same name has to be
			// used to read it back.
			int actualValue = dataStore.GetValue<int>(PropertyName);

			int expectedValue = 0;
			// A bound data column overrides the recorded Value for this run; its text has to parse
			// as an int or the call throws.
			if (IsDataBound("Value"))
			{
				expectedValue = int.Parse(BindData("Value").ToString());
			}
			else
			{
				expectedValue = Value;
			}
			// failure message is more informative with actual and expected values, comparer and comparison
			string message = String.Format(
				this.FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.",
				expectedValue, Comparison, actualValue);

			return new VerificationResult(Comparer.Compare(actualValue, Comparison, expectedValue), message);
		}

		/// <summary>
		/// When the param changes, it also initializes the Value
		/// </summary>
		public override void OnParameterChanged(SentenceParam param, Sentence context)
		{
			base.OnParameterChanged(param, context);
			// Only a live descriptor gets the parsed value; a non-numeric entry throws here.
			if (context.HasLiveDescriptor && param.Property.Name == "Value")
				Value = int.Parse(param.Value.ToString());
		}

		#endregion

		/// <summary>
		/// Overrides the Initialize method
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			// Fills in integer defaults when deserialization leaves the comparison and comparer
			// unset; constructed instances get them from the constructor.
			if (Comparison == null)
				Comparison = IntegerComparer.Equal;

			if (Comparer == null)
				Comparer = IntegerComparer.Instance;
		}
	}

	#endregion
}
