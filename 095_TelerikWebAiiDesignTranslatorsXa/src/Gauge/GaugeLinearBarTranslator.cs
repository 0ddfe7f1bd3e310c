/*
 * Maps elements with the "linearbar" XAML tag base to the GaugeLinearBar control type.
 * LinearGaugeTranslator is the only parent named, so this bar is tied to linear gauges and not to
 * radial ones. A single colour verification is offered, and TranslateCommand records nothing.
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
	public class GaugeLinearBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		/// <summary>
		/// Cache for Locators: null at first, then holds the one-entry array built on the first
		/// read and reused after it.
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
							new XamlFindExpression(new string[] {"XamlTagBase=linearbar"})
						};
				}

				return findExpressions;
			}
		}

		public override Type ControlType
		{
			get { return typeof(RadControls.GaugeLinearBar); }
		}

		/// <summary>
		/// Returns a new array on every read, unlike Locators, which is cached.
		/// </summary>
		public override Type[] ParentLocators
		{
			get
			{
				return new System.Type[]
					{
						typeof(LinearGaugeTranslator)
					};
			}
		}

		#region IVerificationProvider Members

		public Type[] GetVerifications()
		{
			return new System.Type[]
				{
					typeof(LinearBarColorVerification)
				};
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
