/*
 * Supplies locators that find Flash content in a page, reports that it is not a container, and
 * declines to translate any captured command. The translator matches object tags by their classid
 * attribute and embed tags by their src attribute.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Intrinsics;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using System.Windows.Forms;


namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    public class FlashObjectTranslator : BaseLocator, IActionTranslator
    {
        public FlashObjectTranslator()
        {
            // Every instance turns on the inherited UseDesktopActionsOnly flag at construction.
            UseDesktopActionsOnly = true;
        }
        #region IActionTranslator Members

        public override FindParam[] Locators
        {
            get 
            { 
                FindParam fpThis;
                FindParam fpAlt;

                // Matches object tags by their classid attribute, written in FindParam's
                // name=~value expression form.
                fpThis = new FindParam(new string[]{"classid=~d27cdb6e-ae6d-11cf-96b8-444553540000"});
                fpThis.TagName = "object";

                // This is the second locator, for embed tags whose src attribute carries the .swf
                // text.
                fpAlt = new FindParam(new string[] { "src=~.swf" });
                fpAlt.TagName = "embed";

                // A new array holding both locators, in this order, is built on each get.
                return new FindParam[] {fpThis, fpAlt};
            }
        }

        public override string Name
        {
            get { return "Flash Object Translator"; }
        }

        public override bool IdentifyAsContainer
        {
            get
            {
                return false;
            }
        }

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The method always declines: for every command the out descriptor is null and the
            // result is false.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }
}
