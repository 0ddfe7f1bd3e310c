/*
 * Lets the recorder locate RadChart's Y axis minor tick element, tagged horizontalminortick2d, and
 * offer a colour verification for it. ParentLocators places the element under the Y axis
 * translator, which itself sits under the chart area translator. The find expression is built once
 * and cached, and commands on the ticks are never recorded as actions.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

	#region ChartYAxisMinorTicksTranslator

	/// <summary>
	/// This RadControlTranslatorBase represents RadChart's Y Axis Minor Ticks element
	/// </summary>
	public class ChartYAxisMinorTicksTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		#region RadControlTranslatorBase Members

		/// <summary>
		/// Null until Locators is first read, then reused for every later read.
		/// </summary>
		XamlFindExpression[] findExpressions;
		public override IFindExpression[] Locators
		{
			get
			{
				if (findExpressions == null)
				{
					// Matches by tag only. The relation to the Y axis comes from ParentLocators.
					XamlFindExpression chartSeriesYAxisMinorTickExpression =
						new XamlFindExpression("XamlTagBase=horizontalminortick2d");

					findExpressions = new XamlFindExpression[] { chartSeriesYAxisMinorTickExpression };
				}
				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(ChartYAxisMinorTicks);
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				Type[] retVal = new Type[]
				{
					typeof(ChartYAxisTranslator)
				};

				return retVal;
			}
		}

		#region IVerificationProvider Members

		/// <summary>
		/// Returns all improtant verifications for the Chart Y axis minor ticks
		/// </summary> 
		public Type[] GetVerifications()
		{
			// A single verification type, returned in a new array on each call.
			Type[] verifications = new Type[] { typeof(YAxisMinorTicksColorVerification) };

			return verifications;
		}

		#endregion
		#endregion

		/// <summary>
		/// Translates commands into verifications. Here no translation is needed, so its not implemented
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			// The out parameter must be set before returning. False reports that no descriptor was
			// produced.
			recordedDescriptor = null;
			return false;
		}
	}

	#endregion ChartYAxisMinorTicksTranslator
}
