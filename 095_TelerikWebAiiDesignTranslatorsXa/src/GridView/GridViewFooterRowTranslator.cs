/*
 * Tells the recording framework how the grid view footer row is found, named and verified. The
 * Locators getter matches the gridviewfooterrow tag and caches the result. The grid translator is
 * the only parent locator. Two verification types are offered: one for an integer property and one
 * for visibility. TranslateCommand produces no descriptor, so only verifications, not recorded
 * actions, come from this translator.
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

    public class GridViewFooterRowTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
        /// <summary>
        /// Starts out null and is filled by the first read of Locators, and every later read
        /// returns the same array.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Uses a single tag condition. Any element whose base XAML tag matches is
                    // treated as a footer row.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] { 
                        "XamlTagBase=gridviewfooterrow" })
                        };
                }

                return findExpressions;
            }
        }

		#region IRadControlActionTranslator Members

		public override Type ControlType
		{
            get { return typeof(IGridViewFooterRow); }
		}

        public override string Name
        {
            get { return "GridViewFooterRow"; }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // A new array on each read, holding just the grid translator type.
                return new Type[] { typeof(GridViewTranslator) };
            }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Returns a new array per call, with the integer property verification first and the
            // visibility verification second.
            return new Type[]{
                typeof(FooterRowIntegerPropertyVerification),
                typeof(FooterRowVisibilityPropertyVerification)
            };
        }

        #endregion

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Null with false means that no action descriptor is recorded for commands captured on
            // a footer row.
            recordedDescriptor = null;
            return false;
        }

		#endregion
	}

}
