/*
 * Maps elements with the "stateindicator" XAML tag base to the GaugeStateIndicator control type,
 * allowed under both the linear and the radial gauge translators. Only a dimensions verification
 * is offered. The translator records no actions, because every captured command is declined.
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
	public class GaugeStateIndicatorTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		/// <summary>
		/// Null on construction; Locators fills it once and reuses it after that.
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
							new XamlFindExpression(new string[] {"XamlTagBase=stateindicator"})
						};
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadControls.GaugeStateIndicator); }
		}

		/// <summary>
		/// Two parents are named, so the indicator is tied to either kind of gauge.
		/// </summary>
		public override Type[] ParentLocators
		{
			get
			{
				return new System.Type[]
					{
						typeof(LinearGaugeTranslator),
						typeof(RadialGaugeTranslator)
					};
			}
		}

		#region IVerificationProvider Members

		public Type[] GetVerifications()
		{
			return new System.Type[]
				{
					typeof(StateIndicatorDimensionsVerification)
				};
		}

		#endregion

		#region IRecordableCommandTranslator Members

		/// <summary>
		/// Always assigns null and returns false, whatever element or command is passed.
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor	= null;
			return false;
		}

		#endregion
	}
}
