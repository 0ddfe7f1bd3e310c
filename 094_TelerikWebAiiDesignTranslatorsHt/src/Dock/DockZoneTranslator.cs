/*
 * Recognizes RadDockZone containers and offers zone-level verifications. Recorded commands are
 * never translated into actions. The single locator matches div elements by class and is built
 * once on the first read, then cached.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class DockZoneTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cached on the first Locators read; later calls return the same array.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                    findExpressions = new HtmlFindExpression[] { new HtmlFindExpression("class=~RadDockZone RadDockZone", "TagName=div") };

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadDockZone); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Always declines: recordedDescriptor stays null and false is returned for every
            // command, so zones record no actions of their own.
            recordedDescriptor = null;
            return false;
        }

        public Type[] GetVerifications()
        {
            // Offers three zone checks: the docks count, FitDocks and horizontal orientation.
            return new Type[] { typeof(DocksCountVerificationDescriptor), typeof(FitDocksVerificationDescriptor), typeof(IsHorizontalVerificationDescriptor) };
        }
    }
}
