/*
 * Reuses the general toggle button translator for ribbon toggle buttons. The locator matches the
 * "radribbontogglebutton" tag with a hierarchy constraint on the "ButtonBackground" border. It is
 * built once and then cached. The parent is the ribbon group translator, and a single CurrentSize
 * verification type is offered. Recording comes unchanged from ToggleButtonTranslator.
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

using Telerik.WebAii.Design.Translators.Xaml.Buttons;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
	public class RibbonViewToggleButtonTranslator : ToggleButtonTranslator, IVerificationProvider
	{
		#region Members

		/// <summary>
		/// Null until the first read of Locators, and it caches the expression array after that.
		/// </summary>
		private IFindExpression[] findExpressions;

		#endregion Members

		#region Properties

		public override IFindExpression[] Locators
		{
			get
			{
				// Built on the first get only; later reads return the same array.
				if (this.findExpressions == null)
				{
					XamlFindExpression xfe = new XamlFindExpression(new string[] { "XamlTagBase=radribbontogglebutton" });

					// Skip the first child of the parent Button element,
					// The first child is the background border
					XamlFindExpression parentConstraint = new XamlFindExpression(new string[] { "XamlTagBase=border", "Name=ButtonBackground" });
					// The "1, 1" argument is handed to the constraint exactly as written.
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
				return typeof(IRadRibbonViewToggleButton);
			}
		}

		public override string Name
		{
			get
			{
				return "RadRibbonViewToggleButton";
			}
		}

		public override Type[] ParentLocators
		{
			get
			{
				// Toggle buttons are located within groups found by RibbonViewGroupTranslator.
				return new Type[] { typeof(RibbonViewGroupTranslator) };
			}
		}
		#endregion Properties

		#region Methods

		public Type[] GetVerifications()
		{
			// The only verification listed for a ribbon toggle button.
			return new Type[] { typeof(RibbonToggleButtonCurrentSizeProperty) };
		}

		#endregion Methods
	}
}
