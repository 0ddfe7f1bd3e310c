using System;
using System.Globalization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents UI control (RadCalculator) that enables you to perform numerical calculations and to retain values. 
    /// </summary>
    /// <inheritdocs/>
    public class RadCalculator : ContentControl, IRadCalculator
    {
        /// <summary>
        /// Initializes a new instance of the RadCalculator class.
        /// </summary>
        public RadCalculator()
        {
        }

        /// <summary>
        /// Gets the RadButton that serves for input '0'.
        /// </summary>
        /// <value>The RadButton that serves for input '0'</value>
        public RadButton Input0Button
        {
            // Every button property searches by template element name on each access and returns
            // null when the name is absent; Perform relies on that null.
            get { return this.Find.ByName<RadButton>("input0_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '1'.
        /// </summary>
        /// <value>The RadButton that serves for input '1'</value>
        public RadButton Input1Button
        {
            get { return this.Find.ByName<RadButton>("input1_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '2'.
        /// </summary>
        /// <value>The RadButton that serves for input '2'</value>
        public RadButton Input2Button
        {
            get { return this.Find.ByName<RadButton>("input2_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '3'.
        /// </summary>
        /// <value>The RadButton that serves for input '3'</value>
        public RadButton Input3Button
        {
            get { return this.Find.ByName<RadButton>("input3_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '4'.
        /// </summary>
        /// <value>The RadButton that serves for input '4'</value>
        public RadButton Input4Button
        {
            get { return this.Find.ByName<RadButton>("input4_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '5'.
        /// </summary>
        /// <value>The RadButton that serves for input '5'</value>
        public RadButton Input5Button
        {
            get { return this.Find.ByName<RadButton>("input5_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '6'.
        /// </summary>
        /// <value>The RadButton that serves for input '6'</value>
        public RadButton Input6Button
        {
            get { return this.Find.ByName<RadButton>("input6_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '7'.
        /// </summary>
        /// <value>The RadButton that serves for input '7'</value>
        public RadButton Input7Button
        {
            get { return this.Find.ByName<RadButton>("input7_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '8'.
        /// </summary>
        /// <value>The RadButton that serves for input '8'</value>
        public RadButton Input8Button
        {
            get { return this.Find.ByName<RadButton>("input8_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '9'.
        /// </summary>
        /// <value>The RadButton that serves for input '9'</value>
        public RadButton Input9Button
        {
            get { return this.Find.ByName<RadButton>("input9_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for input '.'.
        /// </summary>
        /// <value>The RadButton that serves for input '.'</value>
        public RadButton DecimalSeparatorButton
        {
            get { return this.Find.ByName<RadButton>("FloatingPoint_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for '+' operation.
        /// </summary>
        /// <value>The RadButton that serves for '+' operation</value>
        public RadButton AddButton
        {
            get { return this.Find.ByName<RadButton>("Add_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for '-' operation.
        /// </summary>
        /// <value>The RadButton that serves for '-' operation</value>
        public RadButton SubtractButton
        {
            // The element name is spelled Substract in the template, so it must stay as written
            // for the lookup to match.
            get { return this.Find.ByName<RadButton>("Substract_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for '*' operation.
        /// </summary>
        /// <value>The RadButton that serves for '*' operation</value>
        public RadButton MultiplyButton
        {
            get { return this.Find.ByName<RadButton>("Multiply_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for '/' operation.
        /// </summary>
        /// <value>The RadButton that serves for '/' operation</value>
        public RadButton DivideButton
        {
            get { return this.Find.ByName<RadButton>("Divide_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for '=' operation.
        /// </summary>
        /// <value>The RadButton that serves for '=' operation</value>
        public RadButton EqualButton
        {
            get { return this.Find.ByName<RadButton>("Equals_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'reciprocal' operation - inverts the displayed value.
        /// </summary>
        /// <value>The RadButton that serves for 'reciprocal' operation</value>
        public RadButton ReciprocalButton
        {
            get { return this.Find.ByName<RadButton>("Reciprocal_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'percent' operation - calculates the percentage.
        /// </summary>
        /// <value>The RadButton that serves for 'percent' operation</value>
        public RadButton PercentButton
        {
            get { return this.Find.ByName<RadButton>("Percent_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'delete' operation - deletes the displayed value.
        /// </summary>
        /// <value>The RadButton that serves for 'delete' operation</value>
        public RadButton DeleteButton
        {
            get { return this.Find.ByName<RadButton>("Delete_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'clearInput' operation. 
        /// </summary>
        /// <value>The RadButton that serves for 'clearInput' operation</value>
        public RadButton ClearInputButton
        {
            get { return this.Find.ByName<RadButton>("ClearInput_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'clear' operation - clears the input and all previous input.
        /// </summary>
        /// <value>The RadButton that serves for 'clear' operation</value>
        public RadButton ClearButton
        {
            // The clear operation maps to the element named ClearEverything, not Clear.
            get { return this.Find.ByName<RadButton>("ClearEverything_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'negate' operation - inverts the current value.
        /// </summary>
        /// <value>The RadButton that serves for 'negate' operation</value>
        public RadButton NegateButton
        {
            get { return this.Find.ByName<RadButton>("Negate_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'squareRoot' operation - calculates the square root.
        /// </summary>
        /// <value>The RadButton that serves for 'squareRoot' operation</value>
        public RadButton SquareRootButton
        {
            get { return this.Find.ByName<RadButton>("SquareRoot_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'memoryClear' operation.
        /// </summary>
        /// <value>The RadButton that serves for 'memoryClear' operation</value>
        public RadButton MemoryClearButton
        {
            // Memory button names are short forms; they must match the template element names
            // exactly.
            get { return this.Find.ByName<RadButton>("Mc_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'memoryRecall' operation.
        /// </summary>
        /// <value>The RadButton that serves for 'memoryRecall' operation</value>
        public RadButton MemoryRecallButton
        {
            get { return this.Find.ByName<RadButton>("Mr_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'memoryStore' operation.
        /// </summary>
        /// <value>The RadButton that serves for 'memoryStore' operation</value>
        public RadButton MemoryStoreButton
        {
            get { return this.Find.ByName<RadButton>("Ms_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'memoryPlus' operation.
        /// </summary>
        /// <value>The RadButton that serves for 'memoryPlus' operation</value>
        public RadButton MemoryPlusButton
        {
            get { return this.Find.ByName<RadButton>("Mplus_Button"); }
        }

        /// <summary>
        /// Gets the RadButton that serves for 'memoryMinus' operation.
        /// </summary>
        /// <value>The RadButton that serves for 'memoryMinus' operation</value>
        public RadButton MemoryMinusButton
        {
            get { return this.Find.ByName<RadButton>("Mminus_Button"); }
        }

        /// <summary>
        /// Gets the value in the "displayed text box" of the RadCalculator.
        /// </summary>
        /// <value>
        /// The value of "displayed text box"
        /// </value>
        public string DisplayText
        {
            get
            {
                // A missing display box yields an empty string instead of an exception, so tests
                // read empty text when the template lacks it.
                var textBox = this.Find.ByName<TextBox>("DisplayTextBox");
                if (textBox == null)
                {
                    return string.Empty;
                }

                return textBox.Text;
            }
        }

        /// <summary>
        /// Gets the value in the "history text box" of the RadCalculator.
        /// </summary>
        /// <value>
        /// The value of "history text box"
        /// </value>
        public string HistoryText
        {
            get
            {
                // Same rule as the display: an absent history box reads as an empty string.
                var textBox = this.Find.ByName<TextBox>("HistoryTextBox");
                if (textBox == null)
                {
                    return string.Empty;
                }

                return textBox.Text;
            }
        }

        /// <summary>
        /// Performs the specified operation on the RadCalculator.
        /// </summary>
        /// <param name="operation">
        /// Identifies the operation that has to be performed.
        /// </param>
        public void Perform(CalculatorOperation operation)
        {
            // Stays null for any enum value not listed below, which is then reported as
            // unsupported.
            FrameworkElement operationElement = null;
            switch (operation)
            {
                case CalculatorOperation.Input_0:
                    operationElement = this.Input0Button;
                    break;
                case CalculatorOperation.Input_1:
                    operationElement = this.Input1Button;
                    break;
                case CalculatorOperation.Input_2:
                    operationElement = this.Input2Button;
                    break;
                case CalculatorOperation.Input_3:
                    operationElement = this.Input3Button;
                    break;
                case CalculatorOperation.Input_4:
                    operationElement = this.Input4Button;
                    break;
                case CalculatorOperation.Input_5:
                    operationElement = this.Input5Button;
                    break;
                case CalculatorOperation.Input_6:
                    operationElement = this.Input6Button;
                    break;
                case CalculatorOperation.Input_7:
                    operationElement = this.Input7Button;
                    break;
                case CalculatorOperation.Input_8:
                    operationElement = this.Input8Button;
                    break;
                case CalculatorOperation.Input_9:
                    operationElement = this.Input9Button;
                    break;
                case CalculatorOperation.DecimalSeparator:
                    operationElement = this.DecimalSeparatorButton;
                    break;
                case CalculatorOperation.Add:
                    operationElement = this.AddButton;
                    break;
                case CalculatorOperation.Subtract:
                    operationElement = this.SubtractButton;
                    break;
                case CalculatorOperation.Multiply:
                    operationElement = this.MultiplyButton;
                    break;
                case CalculatorOperation.Divide:
                    operationElement = this.DivideButton;
                    break;
                case CalculatorOperation.Equal:
                    operationElement = this.EqualButton;
                    break;
                case CalculatorOperation.Reciprocal:
                    operationElement = this.ReciprocalButton;
                    break;
                case CalculatorOperation.Percent:
                    operationElement = this.PercentButton;
                    break;
                case CalculatorOperation.Delete:
                    operationElement = this.DeleteButton;
                    break;
                case CalculatorOperation.ClearInput:
                    operationElement = this.ClearInputButton;
                    break;
                case CalculatorOperation.Clear:
                    operationElement = this.ClearButton;
                    break;
                case CalculatorOperation.Negate:
                    operationElement = this.NegateButton;
                    break;
                case CalculatorOperation.SquareRoot:
                    operationElement = this.SquareRootButton;
                    break;
                case CalculatorOperation.MemoryClear:
                    operationElement = this.MemoryClearButton;
                    break;
                case CalculatorOperation.MemoryRecall:
                    operationElement = this.MemoryRecallButton;
                    break;
                case CalculatorOperation.MemoryStore:
                    operationElement = this.MemoryStoreButton;
                    break;
                case CalculatorOperation.MemoryPlus:
                    operationElement = this.MemoryPlusButton;
                    break;
                case CalculatorOperation.MemoryMinus:
                    operationElement = this.MemoryMinusButton;
                    break;
            }

            // Covers two cases alike: an operation with no case above, and a listed button that
            // the template does not contain.
            if (operationElement == null)
            {
                // Formatted with the invariant culture so the message text does not vary with the
                // test machine's locale.
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unsupported calculator operation {0}!", operation));
            }

            // The click goes through the simulated user so the control sees real input.
            operationElement.User.Click();
        }

        /// <inheritdoc />
        void IRadCalculator.Perform(CalculatorOperation operation)
        {
            // Explicit interface members forward to the public ones so both views click and read
            // the same elements.
            this.Perform(operation);
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input0Button
        {
            // Each explicit button property returns the same lookup as its public counterpart,
            // typed as the interface.
            get { return this.Input0Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input1Button
        {
            get { return this.Input1Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input2Button
        {
            get { return this.Input2Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input3Button
        {
            get { return this.Input3Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input4Button
        {
            get { return this.Input4Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input5Button
        {
            get { return this.Input5Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input6Button
        {
            get { return this.Input6Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input7Button
        {
            get { return this.Input7Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input8Button
        {
            get { return this.Input8Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.Input9Button
        {
            get { return this.Input9Button; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.DecimalSeparatorButton
        {
            get { return this.DecimalSeparatorButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.AddButton
        {
            get { return this.AddButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.SubtractButton
        {
            get { return this.SubtractButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.MultiplyButton
        {
            get { return this.MultiplyButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.DivideButton
        {
            get { return this.DivideButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.EqualButton
        {
            get { return this.EqualButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.ReciprocalButton
        {
            get { return this.ReciprocalButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.PercentButton
        {
            get { return this.PercentButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.DeleteButton
        {
            get { return this.DeleteButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.ClearInputButton
        {
            get { return this.ClearInputButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.ClearButton
        {
            get { return this.ClearButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.NegateButton
        {
            get { return this.NegateButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.SquareRootButton
        {
            get { return this.SquareRootButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.MemoryClearButton
        {
            get { return this.MemoryClearButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.MemoryRecallButton
        {
            get { return this.MemoryRecallButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.MemoryStoreButton
        {
            get { return this.MemoryStoreButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.MemoryPlusButton
        {
            get { return this.MemoryPlusButton; }
        }

        /// <inheritdoc />
        IRadButton IRadCalculator.MemoryMinusButton
        {
            get { return this.MemoryMinusButton; }
        }

        /// <inheritdoc />
        string IRadCalculator.DisplayText
        {
            // Forwards to the public property, keeping its empty string result for a missing box.
            get { return this.DisplayText; }
        }

        /// <inheritdoc />
        string IRadCalculator.HistoryText
        {
            get { return this.HistoryText; }
        }
    }
}
