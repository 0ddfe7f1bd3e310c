/*
 * Locates RadBook controls by the "radbook" XAML tag base and exposes three book verifications:
 * integer, double and is/is-not. No parent locators are declared here. Like the item translator,
 * it turns no captured command into an action. The quick tasks of those verifications then read
 * FoldSize, the item count, page item indexes and keyboard navigation from the located IRadBook.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// Telerik RadBook Translator Implementation
    /// </summary>
    public class BookTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Cached locator array, null until Locators is first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region Properties
        /// <summary>
        /// Locators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get 
            { 
                // Built once on first access and reused afterwards.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        //Base translator locates:  RadBook.                        
                        new XamlFindExpression("XamlTagBase=radbook")
                    };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// ControlType.
        /// </summary>
        public override Type ControlType
        {
            // Every verification and quick task for the book casts to this same interface.
            get { return typeof(IRadBook); }
        }

        /// <summary>
        /// Name.
        /// </summary>
        public override string Name
        {
            get { return "RadBook"; }
        }

        
        #endregion        
        
        #region Functions
        //Methods

        /// <summary>
        /// GetVerifications.
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // Each listed type is constructed with "radbook" and IRadBook, matching Locators and
            // ControlType.
            return new Type[]{               
                                typeof(BookIntegerPropertyVerification),      
                                typeof(BookDoublePropertyVerification),                
                                typeof(BookIsOrIsNotVerification)                     
            };
        }

        /// <summary>
        /// TranslateCommand.
        /// </summary>
        /// <param name="translatorLocatorElement"></param>
        /// <param name="command"></param>
        /// <param name="recordedDescriptor"></param>
        /// <returns></returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,
            XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Always null and false, so book interactions are not recorded as actions by this
            // translator.
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
