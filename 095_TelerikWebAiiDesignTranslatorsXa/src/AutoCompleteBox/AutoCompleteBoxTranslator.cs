using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox
{
    /// <summary>
    /// Records typing into an auto-complete box and lists the verifications that can be made on the
    /// box.
    /// </summary>
    public class AutoCompleteBoxTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        // The findExpressions instance variable helps elevate the number of
        // times this property is executed by WebAii during the test run.  In most 
        // cases we do not want to hard code our locators, but when we do the 
        // best way to do it is assigning a pointer to your locators structure this
        // way WebAii will recognize the translator and avaoid scanning for it
        // multiple times, getting the same results... IMPORTANT:
        // It is important to make sure to verify if this is acceptable... Under some
        // conditions you might not want to do this
        //
        private IFindExpression[] findExpressions;

        /// <summary>
        /// The array is built on the first call and cached like the item translator's.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Implemening this Xaml Find Exmpression is the Silverlight
                // equivalent to having something like: <input type='button'>
                // in HTML
                //
                if (findExpressions == null)
                {

                    XamlFindExpression findExpression1 = new XamlFindExpression("XamlTagBase=radautocompletebox");
                    findExpressions = new XamlFindExpression[] { findExpression1 };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadAutoCompleteBox); }
        }

        public override string Name
        {
            get
            {
                return "RadAutoCompleteBox";
            }
        }

        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(AutoCompleteBoxIntegerPropertyVerification),
                typeof(AutoCompleteBoxStringPropertyVerification),
                typeof(AutoCompleteBoxIsOrIsNotVerification)
            };
        }
        
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            FrameworkElement element = (FrameworkElement)command.Element;

            // Only text changes from the inner watermark text box are recorded; other commands
            // return false.
            if (command.Type == XamlCapturedCommand.CommandKind.SetText && element.XamlTag.Equals("radwatermarktextbox"))
            {
                IRadAutoCompleteBox autocompletebox = translatorLocatorElement.CastAs<IRadAutoCompleteBox>();
                // SearchText is read from the whole box, so each text change records all text
                // typed so far, not only the new part.
                recordedDescriptor = new AutoCompleteBoxInputTextAction(translatorLocatorElement, autocompletebox.SearchText);

                return true;
            }

            return false;
        }
    }
}
