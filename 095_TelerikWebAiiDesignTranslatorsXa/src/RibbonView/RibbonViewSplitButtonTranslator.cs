/*
 * Reuses the general split button translator for ribbon split buttons. It overrides the locator,
 * the control type, the display name, the parent and the verification list. Its locator matches
 * only the "radribbonsplitbutton" tag, with no hierarchy constraint, and is built once on first
 * read. Recording behaviour comes unchanged from SplitButtonTranslator.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using Telerik.WebAii.Design.Translators.Xaml.Buttons;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	public class RibbonViewSplitButtonTranslator : SplitButtonTranslator, IVerificationProvider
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
				// Created on the first get and reused on later ones.
				if (this.findExpressions == null)
				{
					XamlFindExpression xfe = new XamlFindExpression(new string[] { "XamlTagBase=radribbonsplitbutton" });
					this.findExpressions = new XamlFindExpression[] { xfe };
				}

				return this.findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(IRadRibbonViewSplitButton);
			}
		}

		public override string Name
		{
			get
			{
				return "RadRibbonViewSplitButton";
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				// Split buttons are located inside ribbon groups.
				return new Type[] { typeof(RibbonViewGroupTranslator) };
			}
		}

		#endregion Properties

		#region Methods

		public Type[] GetVerifications()
		{
			// Offers only the CurrentSize check.
			return new Type[] { typeof(RibbonSplitButtonCurrentSizeProperty) };
		}

		#endregion Methods
	}
}
