/*
 * Locates RadWatermarkTextBox controls and turns typing into recorded actions. Locators match the
 * "radwatermarktextbox" tag base, and ParentLocators name the date-time picker and auto-complete
 * box translators. GetVerifications offers the string and is/is-not verifications.
 * TranslateCommand first checks whether the box sits inside a RadAutoCompleteBox and, if so,
 * records the typed text against that parent. Otherwise, a SetText on a watermark box becomes a
 * WatermarkTextBoxSetTextAction, and every other command is left untranslated.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.DateTimePicker;
using System;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.WatermarkTextBox
{
    /// <summary>
    /// Telerik RadWatermarkTextBox Translator Implementation
    /// </summary>
    public class WatermarkTextBoxTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
                        //Base translator locates:  RadWatermarkTextBox.                        
                        new XamlFindExpression("XamlTagBase=radwatermarktextbox")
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
            // The type that both the verifications and the quick tasks cast to.
            get { return typeof(IRadWatermarkTextBox); }
        }

        /// <summary>
        /// ParentLocators.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // The same box is located under either of these controls; the auto-complete case
                // is also handled specially in TranslateCommand.
                return new Type[]
                {
                    //Parent Translator Type                    
                    typeof(DateTimePickerTranslator),
                    typeof(AutoCompleteBoxTranslator)
                };
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        public override string Name
        {
            get { return "RadWatermarkTextBox"; }
        }
        #endregion        
        
        #region Functions
        //Methods
        
        /// <summary>
        /// GetVerifications
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // The string verification covers Text and WaterMark through its quick tasks.
            return new Type[]{typeof(WatermarkTextBoxStringPropertyVerification),                              
                              typeof(WatermarkTextBoxIsOrIsNotVerification)                                           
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
            // Assigned first so every return path leaves the out parameter set.
            recordedDescriptor = null;
            // Direct cast of the command's element, which may differ from
            // translatorLocatorElement.
            FrameworkElement element = (FrameworkElement)command.Element;
            // The ancestor lookup runs from the locator element; a null result skips the
            // auto-complete branch.
            FrameworkElement parentElement = translatorLocatorElement.Parent("RadAutoCompleteBox");
            #region AutoCompleteBox TypeText

            // This branch is checked first, so typing inside an auto-complete box is recorded
            // against the auto-complete box, not the inner watermark box.
            if (parentElement != null
                && command.Type == XamlCapturedCommand.CommandKind.SetText)
            {
                // Only the typed text is kept; TextContent is not passed here.
                recordedDescriptor = new AutoCompleteBoxInputTextAction
                        (
                            parentElement,
                            command.TypedText
                        );

                return true;
            }            
            #endregion
            // Requires both a SetText command and an element whose XAML tag is exactly
            // "radwatermarktextbox"; any other combination falls through.
            if (command.Type == XamlCapturedCommand.CommandKind.SetText
                && element.XamlTag.Equals("radwatermarktextbox"))
            {
                // Keeps both the typed text and the resulting text content of the box.
                recordedDescriptor = new WatermarkTextBoxSetTextAction
                    (
                        element,
                        command.TypedText,
                        command.TextContent
                    );

                return true;
            }
            // Clicks, key presses and SetText on other elements produce no descriptor.
            return false;
        }
        #endregion
    }
}
