/*
 * Locates RadMenu controls on a page and offers the menu-level verifications: item count,
 * orientation, ClickToOpen and EnableRootItemScroll. It records no actions itself;
 * TranslateCommand always declines. Recorded commands on menu items become actions through
 * RadMenuItemTranslator, which names this class as its parent locator.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public class RadMenuTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches div elements whose class partially matches "RadMenu RadMenu". The
                    // array is built on first access and then reused.
                    HtmlFindExpression hfe = new HtmlFindExpression("class=~RadMenu RadMenu", "tagname=div");
                    findExpressions = new HtmlFindExpression[] {
                        hfe
                        };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadMenu); }
        }


        /// <summary>
        /// You may use this method to throw traps for specific recorded commands and convert them to semantic actions 
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Always declines: no command on the menu element becomes a descriptor here.
            recordedDescriptor = null;
            return false;
        }

        #region IVerificationProvider Members

        /// <summary>
        /// Menu-level checks only; per-item checks come from RadMenuItemTranslator.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(MenuItemCountVerificationDescriptor),
                typeof(MenuOrientationVerificationDescriptor),
                typeof(MenuClickToOpenVerificationDescriptor),
                typeof(MenuEnableRootItemScrollVerificationDescriptor)
            };
        }

        #endregion
    }
}
