/*
 * Tells the recording framework how grid view cells are found, named and verified. Locators
 * matches elements whose base XAML tag is gridviewcell. ParentLocators names the row and grid
 * translators as parents. GetVerifications offers three cell verification types. TranslateCommand
 * never records anything, so a command captured on a cell yields no action from this translator.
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

    public class GridViewCellTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Stays null until Locators is first read and is then reused by every later read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
		{
			get
			{
                if (findExpressions == null)
                {
                    // Holds one find expression with a single tag condition, so every read of
                    // Locators returns this same array instance.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] { 
                        "XamlTagBase=gridviewcell" })
                        };
                }

                return findExpressions;
			}
		}

		public override Type ControlType
        {
            get { return typeof(IGridViewCell); }
        }

        public override string Name
        {
            get { return "GridViewCell"; }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Builds a new array on each read, with the row translator listed before the grid
                // translator.
                return new Type[] { typeof(GridViewRowTranslator) , typeof(GridViewTranslator) };
            }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[]{
                typeof(CellStringPropertyVerification), 
				typeof(CellIntegerPropertyVerification),
				typeof(CellIsOrIsNotVerification)
            };
        }

        #endregion

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter has to be assigned before returning. Null together with false
            // tells the caller that no descriptor was produced.
            recordedDescriptor = null;
            return false;
        }
	}
}
