/*
 * Tells the recording framework how the top-level grid control is found, named and verified.
 * Locators matches the radgridview tag and caches the expression. ParentLocators is not overridden
 * here, while the cell, row and footer translators name this type as their parent. Two grid
 * verifications are offered, and TranslateCommand records nothing.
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

	public class GridViewTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
        /// <summary>
        /// Built lazily in the Locators getter and kept for the life of the translator.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
		{
			get
			{
                if (findExpressions == null)
                {

                    // Holds one expression with a single condition, matching elements whose base
                    // XAML tag is radgridview.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] { 
                        "XamlTagBase=radgridview" })
                        };
                }

                return findExpressions;
			}
		}

		public override Type ControlType
		{
            get { return typeof(IRadGridView); }
		}

        public override string Name
        {
            get { return "RadGridView"; }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Returns a fresh two-element array on each call, with the integer property
            // verification listed before the is-or-is-not verification.
            return new Type[]{
                typeof(GridViewIntegerPropertyVerification),
                typeof(GridViewIsOrIsNotVerification)
            };
        }

        #endregion

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Returning false with a null descriptor leaves captured commands on the grid
            // untranslated by this class.
            recordedDescriptor = null;
            return false;
        }
	}
}
