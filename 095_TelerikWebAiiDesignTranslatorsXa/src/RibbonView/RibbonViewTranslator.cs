/*
 * Finds the ribbon view element itself. It is the top of the ribbon chain: the tab and group
 * translators name this class in ParentLocators. It does not override ParentLocators itself. Its
 * locator matches the "radribbonview" tag and is cached after the first read. It offers two
 * verifications and records no actions.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	public class RibbonViewTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
		#region Members

		/// <summary>
		/// Null until Locators is first read, and it holds the cached result after that.
		/// </summary>
		private IFindExpression[] findExpressions;

		#endregion Members

		#region Properties

		public override IFindExpression[] Locators
		{
			get
			{
				// Built once, on the first get.
				if (this.findExpressions == null)
				{
					XamlFindExpression xfe = new XamlFindExpression(new string[] { "XamlTagBase=radribbonview" });
					this.findExpressions = new XamlFindExpression[] { xfe };
				}

				return this.findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(IRadRibbonView);
			}
		}

		public override string Name
		{
			get
			{
				return "RadRibbonView";
			}
		}
		#endregion Properties

		#region Methods

		public Type[] GetVerifications()
		{
			// Both verification types are listed, in this order.
			return new Type[] { typeof(RibbonViewIsOrIsNotVerification), typeof(RibbonViewIntegerPropertyVerification) };
		}

		/// <summary>
		/// Records nothing for any command: the descriptor is null and the result is false.
		/// </summary>
		public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;

			return false;
		}

		#endregion Methods
	}
}
