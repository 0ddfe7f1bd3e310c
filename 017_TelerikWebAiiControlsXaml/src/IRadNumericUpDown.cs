using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadNumericUpDown.
    /// </summary>
    public interface IRadNumericUpDown : ArtOfTest.WebAii.Controls.Xaml.IRangeBase
    {
        /// <summary>
        /// Gets the local value of the text that indicates the custom unit.
        /// </summary>
        string CustomUnit { get; }
        
        /// <summary>
        /// Gets the text inside the content element of the NumericUpDown.
        /// </summary>
        string ContentText { get; }
        
        /// <summary>
        /// Gets whether the text box element is focused.
        /// </summary>
        bool IsFocused { get; }
        
        /// <summary>
        /// Gets whether the element is editable.
        /// </summary>
        bool IsEditable { get; }
        
        /// <summary>
        /// Gets the interval in milliseconds between every increase or decrease of the value.
        /// </summary>
        int RepeatInterval { get; }
        
        /// <summary>
        /// Gets the time that has to pass before the first increment or decrement is made.
        /// </summary>
        int Delay { get; }

        /// <summary>
        /// Gets the content element of the NumericUpDown.
        /// </summary>
        ArtOfTest.WebAii.Silverlight.FrameworkElement TextBoxElement { get; }

        /// <summary>
        /// Increases the value of the NumericUpDown with the value of the small change.
        /// </summary>
        void IncreaseValue();

        /// <summary>
        /// Decreases the value of the NumericUpDown with the value of the small change.
        /// </summary>
        void DecreaseValue();
    }
}
