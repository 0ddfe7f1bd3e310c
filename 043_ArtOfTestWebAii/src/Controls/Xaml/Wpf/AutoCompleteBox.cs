using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Linq;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wraps the toolkit AutoCompleteBox. Each property is read from or written to the live control
    /// by name.
    /// </summary>
    public class AutoCompleteBox : Control, IAutoCompleteBox
    {
        /// <summary>
        /// The names must match the real control's properties. The declared types are the ones the
        /// getters below cast to.
        /// </summary>
        public static AutomationProperty MinimumPrefixLengthProperty = new AutomationProperty("MinimumPrefixLength", typeof(Int32));
        public static AutomationProperty MinimumPopulateDelayProperty = new AutomationProperty("MinimumPopulateDelay", typeof(Int32));
        public static AutomationProperty IsTextCompletionEnabledProperty = new AutomationProperty("IsTextCompletionEnabled", typeof(Boolean));
        public static AutomationProperty MaxDropDownHeightProperty = new AutomationProperty("MaxDropDownHeight", typeof(Double));
        public static AutomationProperty IsDropDownOpenProperty = new AutomationProperty("IsDropDownOpen", typeof(Boolean));
        public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(String));
        public static AutomationProperty SearchTextProperty = new AutomationProperty("SearchText", typeof(String));
        public static AutomationProperty FilterModeProperty = new AutomationProperty("FilterMode", typeof(AutoCompleteFilterMode));

        /// <summary>
        /// TextBox inside the control that it is used for setting the text.
        /// </summary>
        public virtual TextBox TextBox
        {
            get
            {
                // Looks for the template part named "Text". A custom template with a different
                // part name needs this property overridden.
                var textBox = XamlControlHelper.FindElementByName(this, "Text");
                if (textBox != null)
                {
                    return textBox.CastAs<TextBox>();
                }

                return null;
            }
        }

        /// <summary>
        /// Selector that contains the items.
        /// </summary>
        public virtual IListBox Selector
        {
            get
            {
                // The template part must be named "Selector" and is treated as a ListBox.
                var selector = XamlControlHelper.FindElementByName(this, "Selector");
                if (selector != null)
                {
                    return selector.CastAs<ListBox>();
                }

                return null;
            }
        }

        /// <summary>
        /// Sets the text in the text box of autocomplete box depending on the simulateRealUser it sets it as whole or as typed in by the user.
        /// </summary>
        /// <param name="simulateRealUser">Indicate whether the text should be typed in real time.</param>
        /// <param name="text">Text to set.</param>
        /// <param name="keyPressTime">Used only if simulateRealUsers is true. Specifies the time to hold key for typing of key-down and key-up events sequence.</param>
        /// <param name="keyHoldTime">Used for editing keys (ie, Left, Right, Back etc.)</param>
        public void SetText(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime)
        {
            // Only real typing needs the inner text box. The direct path sets Text on the control
            // itself.
            if (simulateRealUser)
            {
                var textBox = TextBox;
                if (textBox == null)
                {
                    throw new InvalidOperationException("Unable to find the TextBox to type into. Please override .TextBox property for custom control template!");
                }

                //Performing rich typing.
                XamlControlHelper.SetText(textBox, simulateRealUser, text, keyPressTime, keyHoldTime);
            }
            else
            {
                this.Text = text;
            }
        }

        /// <summary>
        /// Selects an item in the drop down for the combo box by specifying the item text.
        /// </summary>
        /// <param name="simulateRealUser">Indicate whether the item should be selected in real time or by selecting it.</param>
        /// <param name="itemText">Item text to select.</param>
        public void Select(bool simulateRealUser, string itemText)
        {
            var selector = CheckSelector();

            // Items are taken in the order Find returns them. That position becomes SelectedIndex
            // below.
            var items = selector.Find.AllByType<ListBoxItem>().ToList();
            ListBoxItem item = null;
            int selectedIndex = -1;
            for (int i = 0; i < items.Count; i++)
            {
                // Exact, case-sensitive comparison, and the first match wins when several items
                // share the text.
                if (items[i].Text == itemText)
                {
                    selectedIndex = i;
                    item = items[i];
                    break;
                }
            }

            if (item == null)
            {
                throw new ArgumentException(string.Format("Unable to find selector item with text '{0}'!", itemText));
            }

            if (simulateRealUser)
            {
                //For combo boxes there is no selctor visible and items are in the drop down - when refreshed.
                //For auto-complete however selector remains
                //unfortunately, we cannot clearly identify it as combo or auto-complete now

                //Trying to simulate real user action selecting the item in the drop down.
                item.User.Click();

                //Refresh after selection, as there might be more items to locate.
                this.Refresh();
            }
            else
            {
                // Assumes the find order matches the selector's item order.
                selector.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// Selects an item in the drop down for the combo box by specifying the item index.
        /// </summary>
        /// <param name="simulateRealUser">Indicate whether the item should be selected in real time or by selecting it.</param>
        /// <param name="itemIndex">Item index to select.</param>
        public void Select(bool simulateRealUser, int itemIndex)
        {
            var selector = CheckSelector();

            var items = selector.Find.AllByType<ListBoxItem>().ToList();
            // Only the upper bound is checked.
            if (itemIndex >= items.Count)
            {
                throw new ArgumentException(string.Format("Unable to find selector item with index '{0}', found {1} items!", itemIndex, items.Count));
            }

            if (simulateRealUser)
            {
                //For combo boxes there is no selctor visible and items are in the drop down - when refreshed.
                //For auto-complete however selector remains
                //unfortunately, we cannot clearly identify it as combo or auto-complete now

                //Trying to simulate real user action selecting the item in the drop down.
                items[itemIndex].User.Click();

                //Refresh after selection, as there might be more items to locate.
                this.Refresh();
            }
            else
            {
                selector.SelectedIndex = itemIndex;
            }
        }

        private ListBox CheckSelector()
        {
            // A Selector override must return a ListBox, or it is treated as missing.
            var selector = this.Selector as ListBox;
            if (selector == null)
            {
                throw new InvalidOperationException("Unable to find the ListBox selector. Please override .Selector property for custom control template!");
            }

            // Waits 100 ms of no motion so the drop-down has settled, then refreshes so the items
            // found are current.
            selector.Wait.ForNoMotion(100);
            //3.5.40913.12
            //API has changed and the AC no longer returns the selector if closed.
            //3.5.41130.0
            //Changed back again..
            selector.Refresh();

            return selector;
        }

        #region "  --  Automation Properties  --  "

        public int MinimumPrefixLength
        {
            get
            {
                return (int)this.GetProperty(MinimumPrefixLengthProperty);
            }
            set
            {
                this.SetProperty(MinimumPrefixLengthProperty, value);
            }
        }

        public int MinimumPopulateDelay
        {
            get
            {
                return (int)this.GetProperty(MinimumPopulateDelayProperty);
            }
            set
            {
                this.SetProperty(MinimumPopulateDelayProperty, value);
            }
        }

        public bool IsTextCompletionEnabled
        {
            get
            {
                return (bool)this.GetProperty(IsTextCompletionEnabledProperty);
            }
            set
            {
                this.SetProperty(IsTextCompletionEnabledProperty, value);
            }
        }

        public double MaxDropDownHeight
        {
            get
            {
                return (double)this.GetProperty(MaxDropDownHeightProperty);
            }
            set
            {
                this.SetProperty(MaxDropDownHeightProperty, value);
            }
        }

        public bool IsDropDownOpen
        {
            get
            {
                return (bool)this.GetProperty(IsDropDownOpenProperty);
            }
            set
            {
                this.SetProperty(IsDropDownOpenProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)this.GetProperty(TextProperty);
            }
            set
            {
                this.SetProperty(TextProperty, value);
            }
        }

        public string SearchText
        {
            get
            {
                return (string)this.GetProperty(SearchTextProperty);
            }
            set
            {
                this.SetProperty(SearchTextProperty, value);
            }
        }

        public AutoCompleteFilterMode FilterMode
        {
            get
            {
                return (AutoCompleteFilterMode)this.GetProperty(FilterModeProperty);
            }
            set
            {
                this.SetProperty(FilterModeProperty, value);
            }
        }

        

        #endregion

        public AutoCompleteBox()
            : base()
        {
        }

        #region IHTMLControl Members

        /// <summary>
        /// Identifies the automated control by its assembly-qualified type name, which must match
        /// the control in the application.
        /// </summary>
        public override string GetRealType() { return "System.Windows.Controls.AutoCompleteBox, System.Windows.Controls.Input.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; }

        #endregion
    }
}
