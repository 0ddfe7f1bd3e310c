/*
 * Locates RadAreaSparkline elements by XAML tag and lists the verification types offered for them,
 * while recording no actions. SparklineDiamondTranslator and SparklineIndicatorItemTranslator both
 * name this type among their parent locators, so their items are scoped under area sparklines.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
	public class AreaSparklineTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		private IFindExpression[] findExpressions;

		public override IFindExpression[] Locators
		{
			get
			{
				// The find expression array is built on the first read only, and the same instance
				// is returned on every later read.
				if (findExpressions == null)
				{
					XamlFindExpression xfel = new XamlFindExpression("XamlTagBase=radareasparkline");
					findExpressions = new XamlFindExpression[] { xfel };
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadAreaSparkline); }
		}

		public Type[] GetVerifications()
		{
			// A new array of nine verification types is built on each call.
			return new Type[] {
				typeof(AreaSparklineDimensionsVerification),
				typeof(AreaSparklineTypeVerification),
				typeof(AreaSparklineAxisStrokeVerification),
				typeof(AreaSparklineDiamondIndicatorsCountVerification),
				typeof(AreaSparklineIndicatorItemsCountVerification),
                typeof(NegativeAreaFillVerification),
                typeof(NegativeAreaStrokeVerification),
                typeof(PositiveAreaFillVerification),
                typeof(PositiveAreaStrokeVerification)
			};
		}

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			// Every captured command yields false and a null descriptor, so this translator turns
			// no command into a recorded action.
			recordedDescriptor = null;
			return false;
		}
	}
}
