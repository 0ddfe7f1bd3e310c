using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Interface that represents a RadCalculator.
    /// </summary>
    public interface IRadCalculator : ArtOfTest.WebAii.Controls.Xaml.IContentControl, ArtOfTest.WebAii.Controls.Xaml.IControl, IFrameworkElement, ArtOfTest.Common.ITargetElement
    {        
        /// <summary>
        /// Send a keyboard operation to the control.
        /// </summary>
        /// <param name="operation"></param>
        void Perform(CalculatorOperation operation);
        
        /// <summary>
        /// Gets the button that inputs digit zero.
        /// </summary>
        IRadButton Input0Button
        {
            // Each digit has its own property rather than an indexed lookup, so a multi-digit
            // number is entered by clicking buttons in order: 42 is Input4Button, then
            // Input2Button.
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit one.
        /// </summary>
        IRadButton Input1Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit two.
        /// </summary>
        IRadButton Input2Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit three.
        /// </summary>
        IRadButton Input3Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit four.
        /// </summary>
        IRadButton Input4Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit five.
        /// </summary>
        IRadButton Input5Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit six.
        /// </summary>
        IRadButton Input6Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit seven.
        /// </summary>
        IRadButton Input7Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit eight.
        /// </summary>
        IRadButton Input8Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs digit nine.
        /// </summary>
        IRadButton Input9Button
        {
            get;
        }

        /// <summary>
        /// Gets the button that inputs the decimal separator.
        /// </summary>
        IRadButton DecimalSeparatorButton
        {
            // Clicking this button means the test never supplies the separator character itself;
            // 3.5 is Input3Button, DecimalSeparatorButton, Input5Button.
            get;
        }

        /// <summary>
        /// Gets the button that adds two numbers.
        /// </summary>
        IRadButton AddButton
        {
            // A full sum such as 2 + 3 is Input2Button, AddButton, Input3Button, EqualButton, and
            // then DisplayText is read.
            get;
        }

        /// <summary>
        /// Gets the button that subtracts two numbers.
        /// </summary>
        IRadButton SubtractButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that multiplies two numbers.
        /// </summary>
        IRadButton MultiplyButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that divides two numbers.
        /// </summary>
        IRadButton DivideButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that multiplies the value by -1.
        /// </summary>
        IRadButton NegateButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that evaluates the current expression.
        /// </summary>
        IRadButton EqualButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that sets the displayed value to its reverse value.
        /// </summary>
        IRadButton ReciprocalButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that extracts the square root of the value.
        /// </summary>
        IRadButton SquareRootButton   
        {
            get;
        }

        /// <summary>
        /// Gets the button that computes a percentage.
        /// </summary>
        IRadButton PercentButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that deletes the calculator's display.
        /// </summary>
        IRadButton DeleteButton
        {
            // Delete, ClearInput and Clear are three separate buttons, so pick the one whose scope
            // matches what the test means to reset rather than treating them as interchangeable.
            get;
        }

        /// <summary>
        /// Gets the button that resets the calculator's input.
        /// </summary>
        IRadButton ClearInputButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that clears the calculator's current status.
        /// </summary>
        IRadButton ClearButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that clears the calculator's current memory.
        /// </summary>
        IRadButton MemoryClearButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that recalls the calculator's current memory
        /// to the calculator's display value.
        /// </summary>
        IRadButton MemoryRecallButton
        {
            // No property reads the stored memory value, so a test checks memory by clicking this
            // button and then reading DisplayText.
            get;
        }

        /// <summary>
        /// Gets the button that loads the calculator's display value
        /// to the calculator's memory.
        /// </summary>
        IRadButton MemoryStoreButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that adds the calculator's display value
        /// to the calculator's memory.
        /// </summary>
        IRadButton MemoryPlusButton
        {
            get;
        }

        /// <summary>
        /// Gets the button that subtracts the calculator's display value
        /// from the calculator's memory.
        /// </summary>
        IRadButton MemoryMinusButton
        {
            get;
        }

        /// <summary>
        /// Gets the text of the calculator's display.
        /// </summary>
        string DisplayText
        {
            // DisplayText and HistoryText have no setters, so the display changes only through the
            // buttons or Perform. Compare them as strings, exactly as the calculator shows them.
            get;
        }

        /// <summary>
        /// Gets the text of the calculator's history.
        /// </summary>
        string HistoryText
        {
            get;
        }

    }
}
