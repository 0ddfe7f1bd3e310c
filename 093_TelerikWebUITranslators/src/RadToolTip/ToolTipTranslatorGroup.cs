/*
 * Groups the tooltip translators under one icon. IdentifyIcon returns the tooltip image from the
 * resources, and LoadLocators registers a single ToolTipTranslator, adding a new one on each call.
 */
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Translation;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    public class ToolTipTranslatorGroup : RadTranslatorGroup
    {
        public override System.Drawing.Image IdentifyIcon
        {
            get { return Resources.ToolTip; }
        }

        public override void LoadLocators()
        {
            this.Translators.Add(new ToolTipTranslator());
        }
    }
}
