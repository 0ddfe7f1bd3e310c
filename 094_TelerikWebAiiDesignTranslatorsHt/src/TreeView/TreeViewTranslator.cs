using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design.Translation;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Represents a translator for the RadTreeView RadTreeView HTML control
    /// </summary>
    public class TreeViewTranslator : RadControlLocator, IVerificationProvider
    {
        #region Fields
        /// <summary>
        /// A cached array of HTML Find Expressions.
        /// </summary>
        private IFindExpression[] findExpressions;
        #endregion

        #region Properties
        /// <summary>
        /// Returns the cached array of HTML Find Epxressions of the <see cref="TreeViewTranslator"/>.
        /// </summary>
        public override IFindExpression[] Locators
        {
            // Created on first read and then cached for later lookups.
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches div elements whose class contains "RadTreeView RadTreeView", with
                    // both words in that order.
                    HtmlFindExpression fe1 =
                        new HtmlFindExpression("class=~RadTreeView RadTreeView", "tagname=div");

                    this.findExpressions = new HtmlFindExpression[] { fe1 };
                }
                return this.findExpressions;
            }
        }

        
        /// <summary>
        /// Returns the type of the concrete Design RadControl derived from <see cref="RadControl"/> 
        /// found. E.g. Telerik.Web.Design.RadPanel from Telerik.Widgets.RadPanel
        /// </summary>
        public override Type ControlType
        {
            // The control type that the located tree div is wrapped as.
            get { return typeof(RadTreeView); }
        }
        
        #endregion

        #region Methods
        /// <summary>
        /// Responsible for analizing the recorded DOM/coordinates and decide what type is the current action going to be: sneaertoclick,htmltable...
        /// </summary>
        /// <returns>True if action was recorded, False otherwise</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The tree itself records no actions. Clicks are handled by TreeNodeTranslator on the
            // node elements inside it.
            recordedDescriptor = null;
            return false;
        }
        

        #region IVerificationProvider Members
        /// <summary>
        /// Returns a list of all <see cref="VerificationDescriptor"/>s for this element
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // Only the node-count verification is offered at the tree level. The other
            // verifications belong to TreeNodeTranslator.
            return new Type[] 
            {
                typeof(TreeViewNodeCountVerificationDescriptor)
            };
        }
        #endregion

        #endregion

    }
}
