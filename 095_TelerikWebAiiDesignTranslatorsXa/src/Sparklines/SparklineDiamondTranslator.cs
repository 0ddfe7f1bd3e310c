/*
 * Locates diamond indicator elements, tag base 'diamond', under area, linear and scatter
 * sparklines, and offers one dimensions verification for them. No captured command is turned into
 * an action.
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
	public class SparklineDiamondTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		private IFindExpression[] findExpressions;

		public override IFindExpression[] Locators
		{
			get
			{
				// The array is cached after the first read, so each later read returns the same
				// one-element array.
				if (findExpressions == null)
				{
					XamlFindExpression xfel = new XamlFindExpression("XamlTagBase=diamond");
					findExpressions = new XamlFindExpression[] { xfel };
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadSparklineDiamond); }
		}

		public override Type[] ParentLocators
		{
			get
			{
				// The column and win/loss sparkline translators are not listed, so these three are
				// the only parents named for diamonds.
				return new Type[] { typeof(AreaSparklineTranslator), typeof(LinearSparklineTranslator), typeof(ScatterSparklineTranslator) };
			}
		}

		public Type[] GetVerifications()
		{
			return new Type[] { typeof(DiamondIndicatorDimensionsVerification) };
		}

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			return false;
		}
	}
}
