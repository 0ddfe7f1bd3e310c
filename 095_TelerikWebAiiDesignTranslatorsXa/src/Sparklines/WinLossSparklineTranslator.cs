/*
 * Locates RadWinLossSparkline elements by tag base 'radwinlosssparkline' and offers four
 * verification types, while turning no captured command into an action. Its members follow
 * ColumnSparklineTranslator except for the tag, control type and verification types.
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
	/// Locates win/loss sparklines. Its translator type also scopes SparklineColumnTranslator.
	/// </summary>
	public class WinLossSparklineTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		private IFindExpression[] findExpressions;

		public override IFindExpression[] Locators
		{
			get
			{
				// The array is built lazily once and reused by every later read of Locators.
				if (findExpressions == null)
				{
					XamlFindExpression xfel = new XamlFindExpression("XamlTagBase=radwinlosssparkline");
					findExpressions = new XamlFindExpression[] { xfel };
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadWinLossSparkline); }
		}

		public Type[] GetVerifications()
		{
			// A new four-element array is returned on each call.
			return new Type[] {
				typeof(WinLossSparklineColumnsCountVerification),
				typeof(WinLossSparklineDimensionsVerification),
				typeof(WinLossSparklineTypeVerification),
				typeof(WinLossSparklineAxisStrokeVerification)
			};
		}

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			// Always returns false with a null descriptor, so no action step is produced for this
			// control.
			recordedDescriptor = null;
			return false;
		}
	}
}
