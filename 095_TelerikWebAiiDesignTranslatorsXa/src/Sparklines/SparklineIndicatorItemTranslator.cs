/*
 * Locates elements of the RadSparklineIndicatorItem control type and offers color and dimensions
 * verifications for each. TranslateCommand records nothing, returning false with a null
 * descriptor. Items of scatter sparklines are matched by SparklineScatterItemTranslator under the
 * 'scatteritem' tag.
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
	/// <summary>
	/// The "indicatoritem" tag is scoped to area and linear sparklines by their translators.
	/// </summary>
	public class SparklineIndicatorItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		private IFindExpression[] findExpressions;

		public override IFindExpression[] Locators
		{
			get
			{
				// The array is created once on the first read and reused, matching tag base
				// 'indicatoritem'.
				if (findExpressions == null)
				{
					XamlFindExpression xfel = new XamlFindExpression("XamlTagBase=indicatoritem");
					findExpressions = new XamlFindExpression[] { xfel };
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadSparklineIndicatorItem); }
		}

		public override Type[] ParentLocators
		{
			get
			{
				// A fresh array is built on each read. ScatterSparklineTranslator is not among
				// these parents.
				return new Type[] { typeof(AreaSparklineTranslator), typeof(LinearSparklineTranslator) };
			}
		}

		public Type[] GetVerifications()
		{
			// Two verification types are returned in a new array on each call.
			return new Type[] {
                typeof(IndicatorItemColorVerification),
				typeof(IndicatorItemDimensionsVerification)
			};
		}

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			return false;
		}
	}
}
