using System.Drawing;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
	/// <summary>
	/// A translator group for all controls within the RadTreeView suite
	/// </summary>
	public class RadTreeViewTranslatorsGroup : RadTranslatorGroup
	{
		/// <summary>
		/// Gets the color used to show what locators are being highlighted.
		/// </summary>
		public override Color IdentifyColor
		{
			get
			{
				// Highlight color shared by every locator in this group.
				return Color.DarkViolet;
			}
		}

		/// <summary>
		/// Gets the Icon shown when locators from this control are being highlighted.
		/// </summary>
		public override Image IdentifyIcon
		{
			get
			{
				return Properties.Resources.TreeView;
			}
		}

		/// <summary>
		/// Load all locators used by all controls within this set, and add them to the locators collection.
		/// </summary>
		public override void LoadLocators()
		{
			// Node translator is added before the tree translator; the order controls which one is
			// tried first when both could match.
			this.Translators.Add(new TreeNodeTranslator());
			this.Translators.Add(new TreeViewTranslator());
		}
	}
}
