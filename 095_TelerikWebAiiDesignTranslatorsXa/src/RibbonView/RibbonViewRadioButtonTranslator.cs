/*
 * Reuses the general radio button translator for ribbon radio buttons and changes how they are
 * found, what they are called and which check they offer. The locator matches the
 * "radribbonradiobutton" tag with a hierarchy constraint on the "ButtonBackground" border. It is
 * built once and then cached. The parent is the ribbon group translator, so these buttons are
 * found within groups.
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
	public class RibbonViewRadioButtonTranslator : RadioButtonTranslator, IVerificationProvider
	{
		#region Members

		/// <summary>
		/// Null until Locators is first read, and it caches the expression after that.
		/// </summary>
		private IFindExpression[] findExpressions;

		#endregion Members

		#region Properties

		public override IFindExpression[] Locators
		{
			get
			{
				// Built lazily once; later reads return the same array.
				if (this.findExpressions == null)
				{
					XamlFindExpression xfe = new XamlFindExpression(new string[] { "XamlTagBase=radribbonradiobutton" });

					// Skip the first child of the parent Button element,
					// The first child is the background border
					XamlFindExpression parentConstraint = new XamlFindExpression(new string[] { "XamlTagBase=border", "Name=ButtonBackground" });
					// The "1, 1" argument is passed unchanged to the constraint.
					HierarchyConstraint hc = new HierarchyConstraint(parentConstraint, "1, 1");
					xfe.AddHierarchyConstraint(hc);
					this.findExpressions = new XamlFindExpression[] { xfe };
				}

				return this.findExpressions;
			}
		}

		public override Type ControlType
		{
			get
			{
				return typeof(IRadRibbonViewRadioButton);
			}
		}

		public override string Name
		{
			get
			{
				return "RadRibbonViewRadioButton";
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				// Radio buttons are located inside elements found by RibbonViewGroupTranslator.
				return new Type[] { typeof(RibbonViewGroupTranslator) };
			}
		}

		#endregion Properties

		#region Methods

		public Type[] GetVerifications()
		{
			// Offers only the CurrentSize check.
			return new Type[] { typeof(RibbonRadioButtonCurrentSizeProperty) };
		}

		#endregion Methods
	}
}
