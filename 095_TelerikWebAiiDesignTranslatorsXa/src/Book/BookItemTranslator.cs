/*
 * Locates individual RadBook items for verification. Locators match elements whose XAML tag base
 * is "radbookitem", and ParentLocators names BookTranslator as the parent. GetVerifications offers
 * BookItemIntegerPropertyVerification. TranslateCommand records no actions: it always sets the
 * descriptor to null and returns false. BookTranslatorGroup registers this translator after
 * BookTranslator.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// Telerik RadBook Translator Implementation
    /// </summary>
    public class BookItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
                // Built on first access; later reads return the same array instance.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        //Base translator locates:  Book item.                        
                        new XamlFindExpression("XamlTagBase=radbookitem")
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
            // Matches the IRadBookItem type that the item verification and ItemIndexQuickTask cast
            // to.
            get { return typeof(IRadBookItem); }
        }

        /// <summary>
        /// Name.
        /// </summary>
        public override string Name
        {
            get { return "RadBookItem"; }
        }

        /// <summary>
        /// ParentLocators.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Unlike Locators, this builds a new array on every read.
                return new Type[]
                {
                    //Parent Translator Type                   
                    typeof(BookTranslator)
                 };
            }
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
            // Only integer verification is offered for items.
            return new Type[]{                                     
                 typeof(BookItemIntegerPropertyVerification)                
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
            // The out parameter must be assigned before returning; null with false means no
            // captured command becomes an item action.
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
