/*
 * Describes RadChart's Y axis to the recorder. It finds the element tagged axisy2d, places it
 * under the chart area translator, and offers verifications of line colour, title colour and title
 * text. The Y axis item, label and minor tick translators all name this class as their parent, and
 * the label translator also reuses the axisy2d tag in its hierarchy constraint. Commands are never
 * translated.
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

	#region YAxisTranslator

	/// <summary>
	/// This RadControlTranslatorBase represents RadChart's Y Axis element
	/// </summary>
	public class ChartYAxisTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		#region RadControlTranslatorBase Members

		/// <summary>
		/// Built lazily on the first read of Locators and shared by all later reads.
		/// </summary>
		XamlFindExpression[] findExpressions;
		public override IFindExpression[] Locators
		{
			get
			{
				if (findExpressions == null)
				{
					XamlFindExpression chartSeriesYAxisExpression = 
						new XamlFindExpression("XamlTagBase=axisy2d");

					findExpressions = new XamlFindExpression[] { chartSeriesYAxisExpression };
				}
				return findExpressions;
			}
		}
		
		public override Type ControlType
		{
			get
			{
				return typeof(ChartAxisY);
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				// A fresh array on each read, with ChartAreaTranslator as the only parent.
				Type[] retVal = new Type[]
				{
					typeof(ChartAreaTranslator)
				};

				return retVal;
			}
		}

		#region IVerificationProvider Members

		/// <summary>
		/// Returns all improtant verifications for the Chart Y Axis
		/// </summary>
		public Type[] GetVerifications()
		{
			// Three descriptor types, returned in this order.
			Type[] verifications = new Type[] 
				{
					typeof(YAxisLineColorVerification),
					typeof(YAxisTitleColorVerification),
					typeof(YAxisTitleTextVerification)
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
			// Null and false for every command, since the Y axis records no actions.
			recordedDescriptor = null;
			return false;
		}
	}

	#endregion YAxisTranslator
}
