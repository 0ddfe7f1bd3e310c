/*
 * Maps elements found by the "customtickmark" XAML tag base to the GaugeCustomTickMark control
 * type. Locators builds and caches that single find expression, and ParentLocators ties the
 * element to the linear and radial gauge translators. GetVerifications offers the colour and
 * dimension verification types, which use the same tag base. TranslateCommand declines every
 * captured command, so no action is recorded.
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
	public class GaugeCustomTickMarkTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		/// <summary>
		/// Null until Locators is first read; after that, every read returns this same array.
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
							new XamlFindExpression(new string[] {"XamlTagBase=customtickmark"})
						};
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadControls.GaugeCustomTickMark); }
		}

		/// <summary>
		/// Built anew on each read, unlike Locators; both gauge translators are listed.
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
					typeof(CustomTickMarkColorVerification),
					typeof(CustomTickMarkDimensionsVerification)
				};
		}

		#endregion

		#region IRecordableCommandTranslator Members

		/// <summary>
		/// Sets the out descriptor to null before returning false, because an out parameter must be
		/// assigned on every path.
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor	= null;
			return false;
		}

		#endregion
	}
}
