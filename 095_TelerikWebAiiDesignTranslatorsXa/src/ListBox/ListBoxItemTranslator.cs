/*
 * Turns recorded left clicks on a RadListBox item into select actions on the owning list box, and
 * lists the verifications an item supports. An item is located by the tag base radlistboxitem,
 * beneath a list box or its virtualizing stack panel. TranslateCommand chooses the descriptor from
 * the key held during the click: Shift gives ShiftListBoxSelectAction, Control gives
 * CtrlListBoxSelectAction, and no key gives ListBoxSelectAction. Each descriptor starts in text
 * mode and carries the item's index and text.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    public class ListBoxItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Filled on the first read of Locators and reused on later reads.
        /// </summary>
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {

                    this.findExpressions = new IFindExpression[]
                    {
                        new XamlFindExpression
                            (
                            "XamlTagBase=radlistboxitem"
                            )
                    };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadListBoxItem); }
        }

        public override string Name
        {
            get { return "RadListBoxItem"; }
        }

        /// <summary>
        /// Items are matched only under these two parent translators; a new array is built on each
        /// call.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[]
                {
                    typeof(ListBoxVirtualizingStackPanelTranslator),
                    typeof(ListBoxTranslator), 
                };
            }
        }

        /// <summary>
        /// Sets recordedDescriptor and returns true only for a left click whose key state is
        /// exactly Shift, exactly Control, or none. Any other button, any other command kind, or a
        /// combination such as Shift with Control leaves the descriptor null and returns false.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            if (command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == MouseButtons.Left &&
                command.Key == Keys.Shift)
            {
                IRadListBoxItem sc = translatorLocatorElement.CastAs<IRadListBoxItem>();
                // The action targets the enclosing list box rather than the item, because playback
                // calls SelectItem on IRadListBox.
                IRadListBox parent = translatorLocatorElement.Parent<IRadListBox>();

                ShiftSelectItem.ShiftSelectValues values = new ShiftSelectItem.ShiftSelectValues(sc.Index, sc.Text);

                // Recording always uses ByText, but the index is stored as well, so switching the
                // step to ByIndex in the grid reuses the clicked item's position without recording
                // again.
                recordedDescriptor = new ShiftSelectItem.ShiftListBoxSelectAction(parent, ListBoxSelectionMode.ByText, values);

                return true;
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == MouseButtons.Left &&
                command.Key == Keys.Control)
            {
                IRadListBoxItem sc = translatorLocatorElement.CastAs<IRadListBoxItem>();
                IRadListBox parent = translatorLocatorElement.Parent<IRadListBox>();

                CtrlSelectItem.CtrlSelectValues values = new CtrlSelectItem.CtrlSelectValues(sc.Index, sc.Text);

                recordedDescriptor = new CtrlSelectItem.CtrlListBoxSelectAction(parent, ListBoxSelectionMode.ByText, values);

                return true;
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left &&
                command.Key == Keys.None)
            {
                IRadListBoxItem idrlbi = translatorLocatorElement.CastAs<IRadListBoxItem>();
                IRadListBox parent = translatorLocatorElement.Parent<IRadListBox>();

                SelectItem.SelectValues values = new SelectItem.SelectValues(idrlbi.Index, idrlbi.Text);

                recordedDescriptor = new SelectItem.ListBoxSelectAction(parent, ListBoxSelectionMode.ByText, values);

                return true;
            }
            return false;

        }

        /// <summary>
        /// These three types are the verifications the designer can offer for a list box item.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] 
            { 
                typeof (ListBoxItemStringPropertyVerification),
                typeof (ListBoxItemIntegerPropertyVerification),
                typeof (ListBoxItemIsOrIsNotVerification)
            };
        }
    }

}
