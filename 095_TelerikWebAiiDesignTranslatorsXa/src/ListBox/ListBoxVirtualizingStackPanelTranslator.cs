/*
 * Ties VirtualizingStackPanel translation to RadListBox by naming ListBoxTranslator as the only
 * parent locator.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    /// <summary>
    /// Translates RadListBox's VirtualizingStackPanel
    /// </summary>
    public class ListBoxVirtualizingStackPanelTranslator : VirtualizingStackPanelTranslator
    {
        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(ListBoxTranslator) }; }
        }
    }
}
