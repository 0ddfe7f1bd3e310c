/*
 * Registers the numeric up-down with the recorder and turns captured input on it into descriptors.
 * The group names the control, supplies its icon and adds the translator. The translator finds
 * elements whose XamlTagBase is radnumericupdown and lists four verification types. A left click
 * on a repeat button that belongs to this same control becomes an IncreaseDecreaseAction named
 * after the button. SetText on a pickertextbox or textbox becomes a NumericSetTextAction aimed at
 * the control's inner text box. Every other command gives no descriptor.
 */
using System;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


using Telerik.WebAii.Design.Translators.Xaml.Common;
using WindowsForms = System.Windows.Forms;
using System.Drawing;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{
    /// <summary>
    /// Groups the numeric up-down translator under one control name and icon.
    /// </summary>
    public class NumericTranslatorGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get { return "RadNumericUpDown"; }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get { return Properties.Resources.UpDown; }
        }

        /// <summary>
        /// Adds one translator, so this group has a single locator set.
        /// </summary>
        public override void LoadLocators()
        {
            // Numeric Translator.
            Translators.Add(new NumericUpDownTranslator());
        }
    }

    public class NumericUpDownTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Cached locator array, built on first read of Locators.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The find expression is built once and the same array is returned afterwards.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression findExpression = new ArtOfTest.WebAii.Silverlight.XamlFindExpression(new string[] { "XamlTagBase=radnumericupdown" });
                    findExpressions = new ArtOfTest.WebAii.Silverlight.XamlFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Xaml.IRadNumericUpDown); }
        }

        public override string Name
        {
            get { return "RadNumericUpDown"; }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Lists the verification types supported for the numeric up-down.
            return new Type[] { typeof(NumericDoublePropertyVerification), 
                                typeof(NumericStringPropertyVerification), 
                                typeof(NumericMillisPropertyVerification), 
                                typeof(NumericIsOrIsNotVerification) };
        }

        #endregion

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
                                              ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command,
                                              out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Cleared first so that paths which set nothing report false at the end.
            recordedDescriptor = null;

            // A hard cast of the captured element; the SetText branch below also relies on it for
            // XamlTag.
            ArtOfTest.WebAii.Silverlight.FrameworkElement commandXamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)command.Element;
            // Walks up from the clicked element to a repeat button; null when the click was not
            // inside one.
            ArtOfTest.WebAii.Controls.Xaml.IRepeatButton commandRepeatButton = commandXamlElement.Parent<ArtOfTest.WebAii.Controls.Xaml.IRepeatButton>();

            // Handle clicking on increase/decrease buttons.
            if (command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == WindowsForms.MouseButtons.Left &&
                commandRepeatButton != null &&
                commandRepeatButton.Parent<IRadNumericUpDown>().Equals(translatorLocatorElement))
            {
                // The button's Name becomes the action name, and IncreaseDecreaseAction acts only
                // on the names "increase" and "decrease". The Equals check above limits this to
                // buttons whose nearest IRadNumericUpDown ancestor is this translator's element.
                recordedDescriptor = new IncreaseDecreaseAction(translatorLocatorElement, commandRepeatButton.Name);
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.SetText)
            {
                // Only text typed into a pickertextbox or textbox element is recorded; for
                // example, SetText captured on any other tag returns false with no descriptor.
                if (commandXamlElement.XamlTag.Equals("pickertextbox") || commandXamlElement.XamlTag.Equals("textbox"))
                {
                    // Gets the TextBoxElement from the IRadNumericUpDown interface to determine the actual TextBox
                    recordedDescriptor = new NumericSetTextAction(translatorLocatorElement.CastAs<IRadNumericUpDown>().TextBoxElement, command.TypedText, command.TextContent);
                    // The translated text action returns here.
                    return true;
                }
                // SetText outside a text box is not translated.
                return false;
            }

            // After the click branch this is true only if it built a descriptor; any other command
            // leaves it null and returns false.
            return recordedDescriptor != null;
        }
    }
}
