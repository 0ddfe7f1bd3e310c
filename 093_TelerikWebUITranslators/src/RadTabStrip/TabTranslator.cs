/*
 * Locates RadTabStrip tabs, records clicks on them as tab-click actions and lists the
 * verifications a tab supports. The tab locator is built once on first use and cached, and
 * TabStripTranslator is named as its parent locator.
 */
namespace Telerik.Web.UI.Translators.RadTabStrip
{
    using System;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    public class TabTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (this.findParams == null)
                {
                    // A tab is an li whose class contains rtsLI, constrained through a
                    // FindParamConstraint with an anchor whose class contains rtsLink.
                    var liParams = new FindParam("class=~rtsLI");
                    liParams.TagName = "li";

                    var aParam = new FindParam("class=~rtsLink");
                    aParam.TagName = "a";

                    liParams.Constraints = new FindParamConstraint[] { new FindParamConstraint(1, aParam) };

                    this.findParams = new FindParam[] { liParams };
                }

                return this.findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(TabStripTranslator) };
            }
        }

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            var mainElement = command.Element;

            // Every click is recorded, keyed by the inner text of the clicked element; any other
            // command returns false with a null descriptor.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // If the click lands on a child element of the tab, that child's inner text is the
                // one recorded.
                recordedDescriptor = new TabClickActionDescriptor(translatorLocatorElement, mainElement.InnerText);
                return true;
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(TabChildrenCountVerificationDescriptor), typeof(TabStateVerificationDescriptor), typeof(TabIndexVerificationDescriptor) };
        }
    }
}
