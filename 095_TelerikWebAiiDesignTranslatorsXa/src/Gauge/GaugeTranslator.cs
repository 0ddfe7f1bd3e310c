/*
 * Maps the outer gauge element, found by the "radgauge" XAML tag base, to the RadGauge control
 * type. Unlike the other gauge translators here, it overrides no ParentLocators, and the linear
 * and radial gauge translators name it as their parent. It offers no verifications and records no
 * actions.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using RadControls = Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Gauge
{
	public class GaugeTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		/// <summary>
		/// Null until Locators is first read; after that it holds the cached single-entry array.
		/// </summary>
		private IFindExpression[] findExpressions	= null;
		
		public override IFindExpression[] Locators
		{
			get
			{
				if (findExpressions == null)
				{
					this.findExpressions	= new IFindExpression[] 
						{
							new XamlFindExpression(new string[] {"XamlTagBase=radgauge"})
						};
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadControls.RadGauge); }
		}

		#region IVerificationProvider Members

		public Type[] GetVerifications()
		{
			// Returns an empty array rather than null, so there is nothing to verify on the gauge
			// itself.
			return new System.Type[0];
		}

		#endregion

		#region IRecordableCommandTranslator Members

		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor	= null;
			return false;
		}

		#endregion
	}
}
