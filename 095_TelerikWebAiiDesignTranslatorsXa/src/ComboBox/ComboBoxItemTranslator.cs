/*
 * Recognizes RadComboBoxItem elements and records a left click on one as a selection step. The
 * step is recorded against the parent RadComboBox, not against the item. Items are located by tag
 * base and placed below the combo box translator in the locator tree. Four item verification types
 * are offered, covering string, integer, is-or-is-not and visibility properties. Any other
 * command, and any item with no RadComboBox parent found, produces no step.
 */
using System;
using System.Windows;
using System.CodeDom;

using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.CodeGeneration;

using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Controls = Telerik.WebAii.Controls;
using Telerik.WebAii.Design.Translators.Xaml.Input.ComboBox;
using static Telerik.WebAii.Design.Translators.Xaml.Input.ComboBox.ActionDescriptors.SelectItemNew;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    /// <summary>
    /// Translator for Telerik's RadComboBoxItem.
    /// </summary>
    public class ComboBoxItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region [IControlLocator Members]

        /// <summary>
        /// Cache for the locator array. It is built on the first read of Locators and reused after
        /// that.
        /// </summary>
        private IFindExpression[] findExpressions;
        
        public override IFindExpression[] Locators
        {
            get 
            {
                // Lazy build on first access: a single expression that matches elements whose XAML
                // tag base is radcomboboxitem.
                if( findExpressions == null )
                    findExpressions = new IFindExpression[]{new ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=radcomboboxitem")};
                
                return findExpressions;
            }
        }

        public override System.Type ControlType
        {
            get
            {
                return typeof( Controls.Xaml.IRadComboBoxItem );
            }
        }

        public override string Name
        {
            get
            {
                return "RadComboBoxItem";
            }
        }

        public override System.Type[] ParentLocators
        {
            get
            {
                // Items are located beneath a combo box. A new array is returned on each read.
                return new System.Type[] { typeof( ComboBoxTranslator )};
            }
        }

        #endregion

        #region [Input Translation Members]

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Cleared first, so each path that returns false leaves the out parameter null.
            recordedDescriptor = null;

            // Only a left-button click is translated. A right click, or any command that is not a
            // click, falls through to return false.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Controls.Xaml.IRadComboBoxItem radComboBoxItem = translatorLocatorElement.CastAs<Controls.Xaml.IRadComboBoxItem>();
                // Looks up the owning combo box, because the recorded step targets the combo box
                // rather than the clicked item.
                Controls.Xaml.IRadComboBox radComboBox = translatorLocatorElement.Parent<Controls.Xaml.IRadComboBox>();

                // With no combo box parent there is nothing to record against, so the click is not
                // recorded.
                if (radComboBox == null)
                {
                    return false;
                }

                // Captures the item's position and display text. An item whose Index is 2 and
                // whose text is "Blue" becomes SelectValues(2, "Blue").
                SelectValues selectValues = new SelectValues(radComboBoxItem.Index, ((IFrameworkElement)radComboBoxItem).Text);
                // ByMouse marks the selection as made by mouse. Together with the values above, it
                // lets the step select the same item in the parent combo box.
                recordedDescriptor = new ComboBoxSelectAction((IFrameworkElement)radComboBox, ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.ComboBoxSelectionMode.ByMouse, selectValues);
                return true;
            }
            return false;
        }

        #endregion

        #region Verifications

        public Type[] GetVerifications()
        {
            // The verifications offered for an item, covering string, integer, is-or-is-not and
            // visibility properties.
            return new Type[] { typeof(ItemStringPropertyVerification), typeof(ItemIntegerPropertyVerification), typeof(ItemIsOrIsNotVerification), typeof(ItemVisibilityPropertyVerification) };
        }

        #endregion Verifications
    }
}
