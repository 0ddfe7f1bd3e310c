using System;

using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadDatePicker in Silverlight.
    /// </summary>
    public interface IRadDateTimePicker : ArtOfTest.WebAii.Controls.Xaml.IControl, ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement, ITargetElement
    {
        /// <summary>
        /// Gets a field that indicates whether the DatePicker's dropdown popup is open.
        /// </summary>
        bool IsDropDownOpen { get; }

        /// <summary>
        /// Gets a field that indicates whether the DatePicker is read only.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets the culture of the DatePicker.
        /// </summary>
        string Culture { get; }

        /// <summary>
        /// Gets the value of the DatePicker.
        /// </summary>
        /// <returns>
        /// If the SelectedDateTime property has a value, the DateTime value of the 
        /// SelectedDateTime property is returned; otherwise, null is returned.
        /// </returns>
        /// <exception cref="InvalidCastException">If the computed value is not of type DateTime.</exception>
        DateTime? SelectedValue { get; }

        /// <summary>
        /// Gets the TextBoxElement of the DatePicker. 
        /// This is the TextBox element inside the RadDatePicker.
        /// </summary>
        FrameworkElement TextBoxElement { get; }

        /// <summary>
        /// Gets the button that jumps to today in the Calendar of the DatePicker.
        /// </summary>
        IRadButton TodayButton { get; }

        /// <summary>
        /// Gets a field that indicates whether the tooltip is enableb.
        /// </summary>
        bool IsTooltipEnabled { get; }
        
        /// <summary>
        /// Opens or closes the DropDown, depending on its state.
        /// </summary>
        void TogglePopup();
    }
}
