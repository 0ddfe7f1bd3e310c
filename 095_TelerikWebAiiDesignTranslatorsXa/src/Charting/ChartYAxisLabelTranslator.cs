/*
 * Lets the recorder locate a RadChart Y axis label and offer verifications of its colour and text.
 * Unlike the other axis translators here, its find expression combines the axislabel2d tag with a
 * hierarchy constraint on the axisy2d element. ParentLocators also nests it under the Y axis
 * translator. No commands are translated.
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


	#region ChartYAxisLabelTranslator

	/// <summary>
	/// This RadControlTranslatorBase represents RadChart's Y Axis Label element
	/// </summary>
	public class ChartYAxisLabelTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		#region RadControlTranslatorBase Members

		XamlFindExpression[] findExpressions;
		public override IFindExpression[] Locators
		{
			get
			{
				if (findExpressions == null)
				{
					// In this code the tag alone does not tie the match to the Y axis, so the
					// constraint below is attached before the expression is cached.
					XamlFindExpression chartSeriesYAxisLabelExpression =
						new XamlFindExpression("XamlTagBase=axislabel2d");

					XamlFindExpression YAxisExpression =
						new XamlFindExpression("XamlTagBase=axisy2d");
					// Ties the label match to an element found by the axisy2d expression, using
					// the offset -5 passed as-is to the library. Changing either the expression or
					// the number changes which labels match.
					HierarchyConstraint axisConstraint = new HierarchyConstraint(YAxisExpression, -5);

					// This must happen before the expression is stored in findExpressions, because
					// the cached array is returned unchanged on every later read.
					chartSeriesYAxisLabelExpression.AddHierarchyConstraint(axisConstraint);

					findExpressions = new XamlFindExpression[] { chartSeriesYAxisLabelExpression };
				}
				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(ChartYAxisLabel);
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
		/// Returns all improtant verifications for the Chart Y Axis labels
		/// </summary>
		public Type[] GetVerifications()
		{
			Type[] verifications = new Type[] 
				{
					typeof(YAxisLabelColorVerification),
					typeof(YAxisLabelTextVerification)
				};

			return verifications;
		}

		#endregion
		#endregion

		/// <summary>
		/// Translates commands into verifications. Here no translation is needed, so its not implemented
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			// Always returns null and false, so label interactions produce no action descriptor.
			recordedDescriptor = null;
			return false;
		}
	}

	#endregion ChartYAxisLabelTranslator
}
