/*
 * Describes the tree view's panel to the recorder. The panel is found by the tag treeviewpanel and
 * located under TreeViewTranslator. It reports itself as a virtualizing panel that adds a
 * scroll-to-offset action, and records nothing itself from captured commands.
 */
using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    public class TreeViewPanelTranslator : RadControlActionTranslatorBase
    {
        /// <summary>
        /// Created on the first read of Locators and reused afterwards, so every later read returns
        /// the same array instance.
        /// </summary>
        private ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    var findExpression = new XamlFindExpression("XamlTagBase=treeviewpanel");
                    this.findExpressions = new XamlFindExpression[] { findExpression };
                }
                return this.findExpressions;
            }
        }

        public override string Name
        {
            get
            {
                return "TreeViewPanel";
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(ITreeViewPanel);
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Lists TreeViewTranslator as the parent locator; a new array is built on each
                // read.
                return new Type[] { typeof(TreeViewTranslator) };
            }
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Default to null
            recordedDescriptor = null;
            // Always reports no translation with a null descriptor, so commands on the panel
            // itself produce no recorded step here.
            return false;
        }

        public override bool IsVirtualizingPanel
        {
            get
            {
                return true;
            }
        }

        protected override Type[] AddedControlActionTypes
        {
            get
            {
                // Returns a fresh one-element array on each read.
                return new Type[] { typeof(ScrollToOffsetActionDescriptor) };
            }
        }
    }
}
