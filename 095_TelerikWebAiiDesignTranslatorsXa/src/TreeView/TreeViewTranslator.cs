/*
 * Translator for the RadTreeView control itself. It locates elements with the radtreeview tag
 * base, caching the find expression array on first use. It reports IRadTreeView as its control
 * type and the integer property verification as its only verification. TranslateCommand returns
 * false with a null descriptor on every call, so no action is recorded at this level. Clicks on
 * items are handled by TreeViewItemTranslator, which lists this translator among its parent
 * locators.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.Windows;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    public class TreeViewTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                // Built once on first access; later reads return the same cached array.
                if (findExpressions == null)
                {
                    XamlFindExpression xfe = new XamlFindExpression(
                        "XamlTagBase=radtreeview");

                    findExpressions = new XamlFindExpression[] { xfe };
                }
                return findExpressions;
            }
		}

        public override Type ControlType
        {
            get { return typeof(IRadTreeView); }
        }

        public override string Name
        {
            get { return "RadTreeView"; }
        }

        #region IVerificationProvider Members

        /// <summary>Gets the verification descriptors.</summary>
        /// <returns>The verification descriptors.</returns>
        public Type[] GetVerifications()
        {
            return new Type[] {
				typeof(TreeViewIntegerPropertyVerification)
				};
        }

        #endregion

		public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
		{
			// No command is turned into an action here, whatever its kind or button.
			recordedDescriptor = null;
			return false;
		}
	}
}
