/*
 * Registers the RadPanelBar translators and supplies the green color and the PanelBar resource
 * icon that identify this group. LoadLocators adds the item translator and then the panel-bar
 * translator to Translators.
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

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class RadPanelBarTranslatorsGroup : RadTranslatorGroup
    {
    
		public override Color IdentifyColor
		{
			get
			{
				return Color.Green;
			}
		}

		/// <summary>
		/// Provide the icon for this locator.
		/// </summary>
		public override Image IdentifyIcon
		{
			get { return Properties.Resources.PanelBar; }
		}
		
		/// <summary>
		/// Fill translators list here.
		/// </summary>
		public override void LoadLocators()
		{			
			// The item translator is added before the panel-bar translator. Each LoadLocators call
			// appends the pair again.
			this.Translators.Add(new PanelBarItemTranslator());
		    this.Translators.Add(new PanelBarTranslator());
		}
    }
}
