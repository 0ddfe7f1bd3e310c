/*
 * Locates splitter panes for the recorder: td cells whose class contains rspPane, searched only
 * under elements found by SplitterTranslator, and mapped to RadPane. It records no actions of its
 * own because TranslateCommand always declines. It still offers five verification descriptors,
 * including the content URL check, for panes it finds.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    public class PaneTranslator : RadControlLocator,IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                // The find expression array is built on first access and the same instance is
                // returned afterwards.
                if (findExpressions == null)
                {
                    HtmlFindExpression childConstraint = new HtmlFindExpression(new string[] { "class=~rspPane", "tagname=td" });
                    findExpressions = new[] { childConstraint};
                }
                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(SplitterTranslator)};
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadPane); }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Clearing the out parameter and returning false leaves the captured command
            // untranslated by this locator.
            recordedDescriptor = null;
           
            return false;
        }

        public Type[] GetVerifications()
        {
            // These five types are the checks offered for a located pane.
            return new Type[]
                       {
                           typeof (PaneDimensionsVerificationDescriptor),typeof(IsLockedVerificationDescriptor),typeof(IsExternalContentVerificationDescriptor),typeof(ContentUrlVerificationDescriptor),typeof(EnabledScrollingVerificationDescriptor)
                       };
        }

        
    }
}
