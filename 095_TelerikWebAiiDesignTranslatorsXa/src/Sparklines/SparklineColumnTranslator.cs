/*
 * Locates single column items by the 'column' tag base and offers color and dimensions
 * verifications for each. It records no actions, returning false with a null descriptor for every
 * captured command.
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
	public class SparklineColumnTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		private IFindExpression[] findExpressions;

		public override IFindExpression[] Locators
		{
			get
			{
				// The array is built on the first read and reused afterward. The expression
				// matches any element whose XAML tag base is 'column'.
				if (findExpressions == null)
				{
					XamlFindExpression xfel = new XamlFindExpression("XamlTagBase=column");
					findExpressions = new XamlFindExpression[] { xfel };
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadSparklineColumn); }
		}

		/// <summary>
		/// The parents are the column-sparkline and win/loss-sparkline translators, so
		/// columns inside either chart are recognised.
		/// </summary>
		public override Type[] ParentLocators
		{
			get
			{
				// A new two-element array is built on every read, and both parent types are also
				// registered in SparklinesGroup.
				return new Type[] { typeof(ColumnSparklineTranslator), typeof(WinLossSparklineTranslator) };
			}
		}
        
		public Type[] GetVerifications()
		{
			return new Type[] {
                typeof(SparklineColumnColorVerification),
                typeof(SparklineColumnDimensionsVerification)
            };
		}

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;
			return false;
		}
	}
}
