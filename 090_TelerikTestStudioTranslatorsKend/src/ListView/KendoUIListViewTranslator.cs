/*
 * Identifies a Kendo list view by its data-role=listview attribute and exposes three list-level
 * verifications: items count on the current page, selection mode, and selected items count. It
 * records no actions itself, because TranslateCommand returns false for every command. Clicks
 * inside the list are left to other translators, such as the item translator that names this class
 * as its parent.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Extensions;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Properties;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    public class KendoUIListViewTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions = null;
        public override IFindExpression[] Locators
        {
            get
            {
                // Created once per instance on first access and reused afterwards.
                if (findExpressions == null)
                {
                    HtmlFindExpression element = new HtmlFindExpression(new string[] { "data-role=listview" });

                    findExpressions = new HtmlFindExpression[] { element };
                }
                return findExpressions;
            }
        }
        public override Type ControlType
        {
            get { return typeof(KendoListView); }
        }
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                };
            }
        }
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // A null descriptor together with false means nothing is recorded at the list level.
            return false;
        }
        public Type[] GetVerifications()
        {
            // Each descriptor listed here returns its own quick task from GetQuickTasks.
            return new Type[] { typeof(KendoUIListviewItemsCountVerificationDescriptor), 
                                typeof(KendoUIListViewSelectableVerificationDescriptor), 
                                typeof(KendoUIListviewSelectedItemsCountVerificationDescriptor),
                                }; 
        }
    }
}
