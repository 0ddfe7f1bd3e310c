using System;
using System.CodeDom;
using System.Drawing.Design;
using System.Runtime.Serialization;

using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.Common;

using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Common
{
	/// <summary>
	/// Base class for verification descriptors which has "Is"/"Is Not" options.
	/// </summary>
	[Serializable]
	[DataContract(Name = "IsOrIsNotVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.Common")]
	public abstract class IsOrIsNotVerificationDescriptor : RadControlVerificationDescriptor
	{
		/// <summary>
		/// Starts at Is, so a descriptor built with the parameterless constructor checks the
		/// positive case until the property is set or deserialized.
		/// </summary>
		private SimpleBooleanLogic isOrIsNot = SimpleBooleanLogic.Is;

		#region Constructor

		/// <summary>
		/// Constructs the object using the target and Element.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="element"></param>
		protected IsOrIsNotVerificationDescriptor(string target, Element element)
			: base(target, element)
		{ }

		/// <summary>
		/// Constructs the object using the element.
		/// </summary>
		/// <param name="element"></param>
		protected IsOrIsNotVerificationDescriptor(Element element)
			: base(element)
		{ }

		/// <summary>
		/// Constructs the object using the target.
		/// </summary>
		/// <param name="target"></param>
		protected IsOrIsNotVerificationDescriptor(string target)
			: base(target)
		{ }

		/// <summary>
		/// Constructs the object.
		/// </summary>
		protected IsOrIsNotVerificationDescriptor()
		{ }

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets whether the descriptor supports extraction.
		/// </summary>
		public override bool SupportsExtraction
		{
			// Values for these steps are read live from the page in ExtractData rather than
			// captured into an extraction step.
			get
			{
				// Always false for every derived descriptor unless one overrides it.
				return false;
			}
		}

		/// <summary>
		/// Specifiec whether the value 'is' or 'isn't' type of verification
		/// </summary>
		[Category("Behavior")]
		[Description("Determines whether the value 'is' or 'is not' type of verification.")]
		[SentenceParam("is/isNot?")]
		[DataMember(Name = "IsOrIsNot")]
		public SimpleBooleanLogic IsOrIsNot
		{
			get
			{
				return isOrIsNot;
			}
			set
			{
				// The change notification keeps the property grid and the step sentence, which
				// reads this value through SentenceParam, in step with the new choice.
				isOrIsNot = value;
				OnPropertyChanged("IsOrIsNot");
			}
		}

		#endregion //Properties

		#region Methods

		#region Generation

		/// <summary>
		/// Generates code for upload properties.
		/// </summary>
		/// <param name="controlType">Type of Upload the descriptor targets.</param>
		/// <param name="propertyName">Upload property for which to verify.</param>
		///<seealso cref="Telerik.WebAii.Design.Translators.Html.Common"/>
		///<seealso cref="Telerik.WebAii.Controls.Html"/>
		protected void ToCode(Type controlType, string propertyName)
		{
			this.ToCodeBool(controlType, propertyName);
		}

		/// <summary>
		/// Generates code for upload properties or methods.
		/// </summary>
		/// <param name="controlType">Type of Upload the descriptor targets.</param>
		/// <param name="propertyName">Upload property for which to verify.</param>
		/// <param name="valueType">The type of the value to use for verification.</param>
		/// <param name="value">Value for the property to verify against.</param>
		protected void ToCode(Type controlType, string propertyName, Type valueType, object value)
		{
			// The base call runs first so its output comes before the assert or wait built below.
			base.ToCode();

			// Is maps to reference equality and Is Not to inequality, so the generated test uses
			// == or != between the control's property and the expected value.
			CodeBinaryOperatorType operatorType =
				(this.IsOrIsNot == SimpleBooleanLogic.Is ? CodeBinaryOperatorType.IdentityEquality :
					CodeBinaryOperatorType.IdentityInequality);

			CodeExpression expr = null;
			// Only Verification and Wait steps emit code here; any other step type gets nothing
			// beyond the base output.
			if (StepType == AutomationDescriptorType.Verification)
			{
				// The false flag builds the expression for a direct assert, and the true flag in
				// the wait branch builds the form the wait helper re-evaluates on each poll.
				expr = GenCodeBinaryOperatorExpression(false, propertyName, valueType, value, operatorType);

				InvokeMethod("Assert", "IsTrue", expr, FailureMessage);
			}
			else if (StepType == AutomationDescriptorType.Wait)
			{
				expr = GenCodeBinaryOperatorExpression(true, propertyName, valueType, value, operatorType);

				// The wait polls every CheckInterval until the expression holds or Timeout runs
				// out.
				InvokeWaitMethod(this.ControlName, controlType, this.Timeout, this.CheckInterval, expr);
			}
		}

		/// <summary>
		/// Generates code for upload properties or methods.
		/// </summary>
		/// <param name="controlType">Type of Upload the descriptor targets.</param>
		/// <param name="propertyName">Upload property for which to verify.</param>
		/// <param name="value">Value for the property to verify against.</param>
		protected void ToCode(Type controlType, string propertyName, object value)
		{
			// A null value type leaves the expression builder to work without an explicit type for
			// the value.
			this.ToCode(controlType, propertyName, null, value);
		}

		/// <summary>
		/// Generates code for a boolean properties.
		/// </summary>
		/// <param name="controlType">Type of Upload the descriptor targets.</param>
		/// <param name="propertyName">Upload property for which to verify.</param>
		protected void ToCodeBool(Type controlType, string propertyName)
		{
			base.ToCode();

			CodeExpression expr = null;
			if (StepType == AutomationDescriptorType.Verification)
			{
				// A boolean property needs no right-hand operand, so Is Not is expressed by
				// switching to Assert.IsFalse rather than by negating the property.
				string assertType = (this.IsOrIsNot == SimpleBooleanLogic.Is ? "IsTrue" : "IsFalse");

				expr = GenCodePropertyReferenceExpression(false, propertyName);

				InvokeMethod("Assert", assertType, expr, FailureMessage);
			}
			else if (StepType == AutomationDescriptorType.Wait)
			{
				// In a wait step the property reference is the whole condition, so the wait always
				// looks for true and IsOrIsNot is not applied.
				expr = GenCodePropertyReferenceExpression(true, propertyName);

				InvokeWaitMethod(this.ControlName, controlType, this.Timeout, this.CheckInterval, expr);
			}
		}

		/// <summary>
		/// Generates code for a boolean method.
		/// </summary>
		protected void ToCodeBoolMethod(Type controlType, string methodName, CodeExpression[] args)
		{
			base.ToCode();

			CodeExpression expr = null;
			if (StepType == AutomationDescriptorType.Verification)
			{
				string assertType = (this.IsOrIsNot == SimpleBooleanLogic.Is ? "IsTrue" : "IsFalse");

				expr = GenCodeBoolMethodExpression(false, methodName, args);

				InvokeMethod("Assert", assertType, expr, FailureMessage);
			}
			else if (StepType == AutomationDescriptorType.Wait)
			{
				// As with the property form, the wait branch ignores IsOrIsNot and waits for the
				// method to return true.
				expr = GenCodeBoolMethodExpression(true, methodName, args);

				InvokeWaitMethod(this.ControlName, controlType, this.Timeout, this.CheckInterval, expr);
			}
		}

        /// <summary>
		/// Generates code for boolean method, which consists of a bool property, method and arguments.
		/// </summary>
		/// <param name="controlType">Type of Upload the descriptor targets.</param>
		/// <param name="propertyName">Upload property for which to verify.</param>
		/// <param name="methodName">Method name for the method to targets.</param>
		/// <param name="args">Arguments used to invoke the specified method.</param>
		protected void ToCodeBoolMethod(Type controlType, string propertyName, string methodName, params CodeExpression[] args)
		{
			base.ToCode();

			CodeExpression expr = null;
			if (StepType == AutomationDescriptorType.Verification)
			{
				string assertType = (this.IsOrIsNot == SimpleBooleanLogic.Is ? "IsTrue" : "IsFalse");

				expr = GenCodeBoolMethodExpression(false,propertyName, methodName, args);

				InvokeMethod("Assert", assertType, expr, FailureMessage);
			}
			else if (StepType == AutomationDescriptorType.Wait)
			{
				expr = GenCodeBoolMethodExpression(true,propertyName,methodName, args);

				InvokeWaitMethod(this.ControlName, controlType, this.Timeout, this.CheckInterval, expr);
			}
		}

		#endregion

		#region Verification

		/// <summary>
		/// Generates a verification result based on two strings.
		/// </summary>
		/// <param name="actualValue">Actual value of the tested property or method.</param>
		/// <param name="expectedValue">Expected value of the tested property or method.</param>
		protected VerificationResult GenerateVerificationResult(string actualValue, string expectedValue)
		{
			// The comparison mode goes into the message so a failed Is Not check can be told apart
			// from a failed Is check with the same values.
			string message = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.",
				expectedValue, this.IsOrIsNot, actualValue);
			// Uses string equality by value and is case-sensitive; two nulls count as equal.
			bool result = (this.IsOrIsNot == SimpleBooleanLogic.Is ? actualValue == expectedValue : actualValue != expectedValue);

			return new VerificationResult(result, message);
		}

		/// <summary>
		/// Generates a verification result based on two booleans.
		/// </summary>
		/// <param name="actualValue">Actual value of the tested property or method.</param>
		/// <param name="expectedValue">Expected value of the tested property or method.</param>
		protected VerificationResult GenerateVerificationResult(bool actualValue, bool expectedValue)
		{
			string message = string.Format(FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.",
				expectedValue.ToString(), actualValue.ToString());
			// Callers fold Is or Is Not into expectedValue, so this compares the booleans directly
			// and leaves IsOrIsNot out of the message. For example, Is Not with actual true gives
			// expected false and fails.
			bool result = (actualValue == expectedValue);

			return new VerificationResult(result, message);
		}

		/// <summary>
		/// Generates a verification result based on two DateTimes.
		/// </summary>
		/// <param name="actualValue">Actual value of the tested property or method.</param>
		/// <param name="expectedValue">Expected value of the tested property or method.</param>
		protected VerificationResult GenerateVerificationResult(DateTime actualValue, DateTime expectedValue)
		{
			string message = string.Format(FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.",
				expectedValue.ToString(), this.IsOrIsNot, actualValue.ToString());
			// DateTime equality compares ticks only, so two values with the same ticks but
			// different Kind count as equal.
			bool result = (this.IsOrIsNot == SimpleBooleanLogic.Is ? actualValue == expectedValue : actualValue != expectedValue);

			return new VerificationResult(result, message);
		}

		#endregion

		#endregion //Methods
	}
}
