using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.FileExplorer
{
    /// <summary>
    /// Translator for the RadFileExplorer control: the parent locator of its list view items, offering the explorer
    /// mode verification (the items' own actions and checks are RadFileExplorerListViewItemTranslator's).
    /// </summary>
    public class RadFileExplorerTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Find Expressions to find the control uniquely in the DOM.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    HtmlFindExpression explorerExpression = new HtmlFindExpression(new string[] { "class=~" + FileExplorerConstants.CssRadFileExplorer, "TagName=div" });
                    this.findExpressions = new HtmlFindExpression[] { explorerExpression };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Returns the ControlType of RadFileExplorer.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadFileExplorer);
            }
        }

        /// <summary>
        /// The explorer itself records no actions; clicks on its items are translated by the item translator.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        /// <summary>
        /// Array of verifications supported by WebAii.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(FileExplorerExplorerModeVerificationDescriptor) };
        }
    }
}
