/*
 * Presents a FilteringControl to UI Automation as a Window-type element with fixed help text and a
 * fallback name. In Peers or Testing mode its item status also packs the control's filter
 * visibilities and active flag. GetChildrenCore first writes AutomationProperties names and ids
 * onto descendants of the control and then returns the platform's child list. Items of the first
 * ListBox take the text of their first TextBlock. One family of filter editors takes positional
 * ids: date-time pickers, or else text boxes, or else combo boxes bound to filter view models. The
 * ListBox is found by a new visual-tree search on each access to DisctinctValuesListBox.
 */
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// An AutomationPeer for the FilteringControl.
    /// </summary>
    public class FilteringControlAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the FilteringControlAutomationPeer class.
        /// </summary>
        public FilteringControlAutomationPeer(FilteringControl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a string that represents the style of the element.
        /// This method is called by FrameworkElementAutomationPeer.GetHelpText.
        /// </summary>
        /// <returns>
        /// A string that contains the control style. For example, for a Button,
        /// this method might return Button:Ok.
        /// </returns>
        protected override string GetHelpTextCore()
        {
            // A constant, so help text never depends on the control's state.
            return "FilteringControl";
        }

        #region Properties

        /// <summary>
        /// Typed view of the owner; null only when the owner is not a FilteringControl.
        /// </summary>
        internal FilteringControl OwnerFilteringControl
        {
            get { return this.Owner as FilteringControl; }
        }

        internal ListBox DisctinctValuesListBox
        {
            // No caching: each read repeats the descendant search below, so it sees the current
            // template.
            get{return this.GetDistinctValuesListBox();}
        }

        private ListBox GetDistinctValuesListBox()
        {
            if (this.OwnerFilteringControl != null)
            {
                // Takes the first ListBox among the owner's descendants and ignores any others;
                // null when none exists.
                return this.OwnerFilteringControl.ChildrenOfType<ListBox>().FirstOrDefault();
            }

            return null;
        } 

        #endregion

        #region AutomationPeer overrides

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as Window, so automation clients treat the filtering popup content as a
            // top-level container.
            return AutomationControlType.Window;
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass of FilteringControl reports its own class name.
            return this.Owner.GetType().Name;
        }

        protected override string GetNameCore()
        {
            // A non-empty name from the base implementation wins; the constant is only a fallback.
            string baseName = base.GetNameCore();

            if (!string.IsNullOrEmpty(baseName))
            {
                return baseName;
            }

            return "FilteringControl";
        }

        protected override string GetItemStatusCore()
        {
            // The "!#"-separated status string is only built in Peers and Testing modes; in any other
            // mode the platform's item status is returned unchanged.
            if(AutomationManager.AutomationMode != AutomationMode.Peers && AutomationManager.AutomationMode != AutomationMode.Testing)
            {
                return base.GetItemStatusCore();
            }

            if(this.OwnerFilteringControl != null)
            {
                // Fields are joined with a trailing "!#" each, in this fixed order. For example,
                // Visible, Collapsed and Visible visibilities with IsActive true give
                // "Visible!#Collapsed!#Visible!#True!#".
                string automationProperties = string.Format("{0}!#{1}!#{2}!#{3}!#",
                    this.OwnerFilteringControl.DistinctFiltersVisibility.ToString(),
                    this.OwnerFilteringControl.FieldFiltersVisibility.ToString(),
                    this.OwnerFilteringControl.FilterButtonVisibility.ToString(),
                    this.OwnerFilteringControl.IsActive.ToString());

                // The owner's own base item status is appended directly after the last "!#".
                return string.Format("{0}{1}", automationProperties, this.OwnerFilteringControl.GetBaseControlItemStatus());
            }

            // Reached only when the owner is not a FilteringControl.
            return string.Empty;
        }

        /// <summary>
        /// Assigns names to the visual descendants before returning the child list, so clients that
        /// walk the returned children read the values written here.
        /// </summary>
        protected override System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            if(this.DisctinctValuesListBox != null)
            {
                // Only ListBoxItems inside the first ListBox are labelled; items elsewhere in the
                // control are not touched.
                var listBoxItems = this.DisctinctValuesListBox.ChildrenOfType<ListBoxItem>();

                if(listBoxItems != null)
                {
                    foreach(ListBoxItem listBoxItem in listBoxItems)
                    {
                        // The first TextBlock in the item supplies the label; an item without one
                        // keeps whatever Name and AutomationId it already had.
                        TextBlock textBlock = listBoxItem.ChildrenOfType<TextBlock>().FirstOrDefault();

                        if(textBlock != null)
                        {
                            // Name and AutomationId get the same text, so an item showing "Red"
                            // gets "Red" for both, and two items with equal text get equal ids.
                            AutomationProperties.SetName(listBoxItem, textBlock.Text);
                            AutomationProperties.SetAutomationId(listBoxItem, textBlock.Text);
                        }
                    }
                }
            }

            if (this.OwnerFilteringControl != null)
            {
                var radDateTimePickers = this.OwnerFilteringControl.ChildrenOfType<RadDateTimePicker>();
                var radTextBoxes = this.OwnerFilteringControl.ChildrenOfType<TextBox>();
                // Only combo boxes whose DataContext is a FilterDescriptorViewModel count, so
                // other combo boxes inside the control get no editor ids.
                var radComboBoxes = this.OwnerFilteringControl.ChildrenOfType<RadComboBox>().Where(c => c.DataContext is FilterDescriptorViewModel);

                // The three editor families are exclusive: if any date-time picker exists, text
                // boxes and combo boxes are not renamed here, and combo boxes are named only when
                // there are no text boxes either.
                if (radDateTimePickers != null && radDateTimePickers.Count() > 0)
                {
                    int countPickers = radDateTimePickers.Count();
                    for (int i = 0; i < countPickers; i++)
                    {
                        RadDateTimePicker radDateTimePicker = radDateTimePickers.ElementAt(i);
                        if (radDateTimePicker != null)
                        {
                            // Ids follow descendant order, so the first and second pickers become
                            // "Filter0DateTimeEditor" and "Filter1DateTimeEditor".
                            AutomationProperties.SetName(radDateTimePicker, "Filter" + i.ToString() + "DateTimeEditor");
                            AutomationProperties.SetAutomationId(radDateTimePicker, "Filter" + i.ToString() + "DateTimeEditor");
                        }
                    }
                }
                else if (radTextBoxes != null && radTextBoxes.Count() > 0)
                {
                    // Same positional scheme as the pickers, producing "Filter0TextBoxEditor",
                    // "Filter1TextBoxEditor", and so on.
                    int countTexBoxesEditors = radTextBoxes.Count();
                    for (int i = 0; i < countTexBoxesEditors; i++)
                    {
                        TextBox radTextBox = radTextBoxes.ElementAt(i);
                        if (radTextBox != null)
                        {
                            AutomationProperties.SetName(radTextBox, "Filter" + i.ToString() + "TextBoxEditor");
                            AutomationProperties.SetAutomationId(radTextBox, "Filter" + i.ToString() + "TextBoxEditor");
                        }
                    }
                }
                else if (radComboBoxes != null && radComboBoxes.Count() > 0)
                {
                    // Same positional scheme, producing "Filter0ComboBoxEditor" and onward for the
                    // view-model-bound combo boxes.
                    int countComoBoxesEditors = radComboBoxes.Count();
                    for (int i = 0; i < countComoBoxesEditors; i++)
                    {
                        RadComboBox radComboBox = radComboBoxes.ElementAt(i);
                        if (radComboBox != null)
                        {
                            AutomationProperties.SetName(radComboBox, "Filter" + i.ToString() + "ComboBoxEditor");
                            AutomationProperties.SetAutomationId(radComboBox, "Filter" + i.ToString() + "ComboBoxEditor");
                        }
                    }
                }
            }

            // The platform's own child list is returned unchanged; this method adds no peers and
            // only relabels elements.
            return base.GetChildrenCore();
        }

        #endregion
    }
}
