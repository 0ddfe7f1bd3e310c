/*
 * Lets the recorder locate RadChart's X axis minor tick element and offer a colour verification
 * for it, while recording no actions. Locators finds the element by its verticalminortick2d tag.
 * ParentLocators places it under the X axis translator, which in turn sits under the chart area
 * translator. GetVerifications lists the single verification type offered.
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


	#region ChartXAxisMinorTicksTranslator

	/// <summary>
	/// This RadControlTranslatorBase represents RadChart's X Axis Minor Ticks element
	/// </summary>
	public class ChartXAxisMinorTicksTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		#region RadControlTranslatorBase Members

		/// <summary>
		/// Stays null until Locators is first read, then holds the cached expression array.
		/// </summary>
		XamlFindExpression[] findExpressions;
		public override IFindExpression[] Locators
		{
			get
			{
				// The array is built only once, so every later read returns the same array
				// instance to all callers.
				if (findExpressions == null)
				{
					XamlFindExpression chartSeriesXAxisMinorTickExpression =
						new XamlFindExpression("XamlTagBase=verticalminortick2d");

					findExpressions = new XamlFindExpression[] { chartSeriesXAxisMinorTickExpression };
				}
				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(ChartXAxisMinorTicks);
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				// A new one-element array is built on each read. It names the X axis translator as
				// the locator that this element is searched beneath.
				Type[] retVal = new Type[]
				{
					typeof(ChartXAxisTranslator)
				};

				return retVal;
			}
		}

		#region IVerificationProvider Members

		/// <summary>
		/// Returns all improtant verifications for the Chart X axis minor ticks
		/// </summary> 
		public Type[] GetVerifications()
		{
			Type[] verifications = new Type[] { typeof(XAxisMinorTicksColorVerification) };

			return verifications;
		}

		#endregion
		#endregion

		/// <summary>
		/// Translates commands into verifications. Here no translation is needed, so its not implemented
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			// The out parameter must be assigned before returning. False tells the caller that no
			// descriptor was recorded, whatever the command.
			recordedDescriptor = null;
			return false;
		}
	}

	#endregion ChartXAxisMinorTicksTranslator
}
