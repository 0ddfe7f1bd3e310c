/*
 * Tells the recording framework how grid view footer cells are found, named and verified. Locators
 * matches the gridviewfootercell tag. The only parent is the grid translator, and the only
 * verification offered is the footer cell string property one. TranslateCommand always returns
 * false with a null descriptor, so this translator records no actions.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    using System;

    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;

    public class GridViewFooterCellTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
        /// <summary>
        /// Stays null until Locators is first read, so the find expression is built at most once
        /// per translator instance.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Holds one expression with a single condition on the base XAML tag.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] { 
                        "XamlTagBase=gridviewfootercell" })
                        };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IGridViewFooterCell); }
        }

        public override string Name
        {
            get { return "GridViewFooterCell"; }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Unlike the plain cell translator, this lists only the grid as parent, so the row
                // level is skipped when the locator chain is built.
                return new Type[] { typeof(GridViewTranslator) };
            }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Returns a fresh one-element array on each call.
            return new Type[]{
                typeof(GridViewFooterCellStringPropertyVerification)
            };
        }

        #endregion


        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Assigns the out value first so that the method compiles, then reports that nothing
            // was translated.
            recordedDescriptor = null;
            return false;
        }
	}
}
