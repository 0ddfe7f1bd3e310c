using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Translator class that defines functionality for recording interactions with the Telerik
    /// Html TreeListFooterCell. It Handles the RadTreeList footer cells in a hierarchical table.
    /// </summary>
    public class TreeListFooterCellTranslator :
        RadControlLocator,
        IVerificationProvider
    {
        private IFindExpression[] findExpressions = null;

        #region RadControlLocator overrides

        /// <summary>
        /// Gets the locator definition for the element that every LocatorTranslator exposes. This locator definition
        /// will be used by WebAii to construct custom Html controls that will be available on every Html element
        /// matching the locator.
        /// </summary>        
        public override IFindExpression[] Locators
        {
            get
            {
                // The expressions are built once, on first use, and the same array is returned
                // after that.
                if (findExpressions == null)
                {
                    // Matches td cells with the class=- condition; which class value that stands
                    // for is left to the find expression's syntax.
                    HtmlFindExpression findExpression = new HtmlFindExpression(new string[] { "class=-", "tagname=td" });

                    // The row must match both class conditions, ~Footer and ~rtl, and its tag must
                    // be tr.
                    HtmlFindExpression parentFindExpression = new HtmlFindExpression(new string[] { "class=~Footer", "tagname=tr", "class=~rtl" });

                    // The -1 offset sets how far up the hierarchy the footer-row match is checked
                    // against the cell.
                    HierarchyConstraint constraint = new HierarchyConstraint(parentFindExpression, new int[] { -1 });
                    findExpression.AddHierarchyConstraint(constraint);

                    findExpressions = new HtmlFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Gets all parent LocatorTranslator's in the inheritance chain that supports this
        /// LocatorTranslator. This way, a translator can be a child of another and so on.
        /// </summary>
        public override Type[] ParentLocators
        {
            // Footer cells are only located inside a tree list found by TreeListTranslator.
            get { return new Type[] { typeof(TreeListTranslator) }; }
        }

        /// <summary>
        /// Gets the custom Html control that will be generated to interface with the located element on the page
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(TreeListFooterCell); }
        }

        /// <summary>
        /// Override the TranslateCommand method to create simple action descriptors that will be performed on the
        /// located element when the user moves over the Details pane. This method od optional and you can decide to never
        /// implement (override) it since the default implementation of this method returns false. Returning false tells WebAii
        /// that this locator translator does not perform general actions on the located element. If you want to translate general
        /// actions though, you must derive from LocatorTranslator<T> to get actions speicific to the type of Html control being
        /// located. 
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // No action is recorded for a footer cell; it is only located and used for text
            // verification.
            return false;                    
        }
        #endregion

        /// <summary>
        /// Specifies the supported verifications.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(TreeListFooterCellTextComparisonVerificationDescriptor) };
        }
    }
}
