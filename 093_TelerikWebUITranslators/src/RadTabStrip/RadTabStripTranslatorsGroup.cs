/*
 * Registers the RadTabStrip translators and identifies the group by an orange color and the
 * TabStrip resource icon. LoadLocators adds the tab translator and then the tab-strip translator
 * to Translators.
 */
using System.Drawing;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions; //Use VerificationException

using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadTabStrip
{		
    public class RadTabStripTranslatorsGroup : RadTranslatorGroup
    {
    
		public override Color IdentifyColor
		{
			get { return Color.Orange; }
		}

		/// <summary>
		/// Provide the icon for this locator.
		/// </summary>
		public override Image IdentifyIcon
		{
			get { return Properties.Resources.TabStrip; }
		}
		
		/// <summary>
		/// Fill translators list here.
		/// </summary>
		public override void LoadLocators()
		{				
			// Each call appends both translators again, in this order.
			Translators.Add(new TabTranslator());
			Translators.Add(new TabStripTranslator());
		}		
    }
}
