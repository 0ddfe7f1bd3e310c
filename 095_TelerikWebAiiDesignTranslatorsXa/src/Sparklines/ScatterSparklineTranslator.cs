/*
 * Locates RadScatterSparkline elements by XAML tag and lists five verification types, translating
 * no captured commands. SparklineDiamondTranslator and SparklineScatterItemTranslator use this
 * type as a parent locator, and it is the scatter item translator's only parent.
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
	public class ScatterSparklineTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		private IFindExpression[] findExpressions;

		public override IFindExpression[] Locators
		{
			get
			{
				// The array is created lazily on the first read and then reused. It holds one
				// expression for tag base 'radscattersparkline'.
				if (findExpressions == null)
				{
					XamlFindExpression xfel = new XamlFindExpression("XamlTagBase=radscattersparkline");
					findExpressions = new XamlFindExpression[] { xfel };
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadScatterSparkline); }
		}

		public Type[] GetVerifications()
		{
			return new Type[] {
				typeof(ScatterSparklineDiamondIndicatorsCountVerification),
				typeof(ScatterItemsCountVerification),
				typeof(ScatterSparklineDimensionsVerification),
				typeof(ScatterSparklineTypeVerification),
				typeof(ScatterSparklineAxisStrokeVerification)
			};
		}

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			// Always returns false with a null descriptor, whatever the element or command.
			recordedDescriptor = null;
			return false;
		}
	}
}
