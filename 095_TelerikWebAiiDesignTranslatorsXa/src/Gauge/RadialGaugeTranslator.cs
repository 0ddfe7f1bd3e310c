/*
 * Maps elements with the "radialgauge" XAML tag base to the RadialGauge control type under
 * GaugeTranslator. The needle, radial bar and radial range translators name only this translator
 * as their parent, and the shared parts name it alongside the linear gauge. It offers no
 * verifications and declines every captured command.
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
	public class RadialGaugeTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		/// <summary>
		/// Cached locator array, built on the first read of Locators.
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
							new XamlFindExpression(new string[] {"XamlTagBase=radialgauge"})
						};
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadControls.RadialGauge); }
		}

		public override Type[] ParentLocators
		{
			get
			{
				return new System.Type[]
					{
						typeof(GaugeTranslator)
					};
			}
		}

		#region IVerificationProvider Members

		public Type[] GetVerifications()
		{
			// Returns an empty array on each call, so no verification is offered for the radial
			// gauge itself.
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
