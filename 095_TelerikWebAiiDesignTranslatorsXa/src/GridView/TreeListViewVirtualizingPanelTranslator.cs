/*
 * Locates the virtualizing panel inside a RadTreeListView for recording, without recording any
 * actions of its own. Elements are found by the XAML tag base "treelistviewvirtualizingpanel", and
 * TreeListViewTranslator is the only parent locator. TranslateCommand declines every captured
 * command, while IsVirtualizingPanel and the added scroll-to-offset action type describe the
 * panel.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System;
using Telerik.WebAii.Design.Translators.Xaml.TreeListView;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    public class TreeListViewVirtualizingPanelTranslator : RadControlActionTranslatorBase
    {
        /// <summary>
        /// Holds the cached locator array once Locators has been read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Creates the find expression only on first access; every later read returns that
                // same array.
                if (findExpressions == null)
                {
                    XamlFindExpression expression = new XamlFindExpression(new string[] { "XamlTagBase=treelistviewvirtualizingpanel" });
                    this.findExpressions = new XamlFindExpression[] { expression };
                }
                return this.findExpressions;
            }
        }

        public override string Name
        {
            get
            {
                return "TreeListViewVirtualizingPanel";
            }
        }

        public override System.Type ControlType
        {
            get
            {
                return typeof(ITreeListViewVirtualizingPanel);
            }
        }

        public override System.Type[] ParentLocators
        {
            // Returns a fresh array each time, listing TreeListViewTranslator as the only parent.
            get { return new System.Type[] { typeof(TreeListViewTranslator) }; }
        }

        public override bool IsVirtualizingPanel
        {
            // Always true, identifying this translator as one for a virtualizing panel.
            get { return true; }
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Every command is rejected: the descriptor is null and the result false, for any
            // input.
            recordedDescriptor = null;
            return false;
        }

        protected override System.Type[] AddedControlActionTypes
        {
            // ScrollToOffsetActionDescriptor is the only extra action type this panel contributes.
            get { return new System.Type[] { typeof(ScrollToOffsetActionDescriptor) }; }
        }
    }
}
