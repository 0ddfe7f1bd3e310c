/*
 * Holds the element name strings for a calculator: digit buttons, operator and function buttons,
 * memory buttons, and the display and history text boxes. These are const, so their values are
 * compiled into every referencing assembly. Changing a value therefore requires rebuilding those
 * assemblies.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Using


	#endregion // Using

	public static class RadCalculatorElementNames
	{
        /// <summary>
        /// Digit names follow one pattern, inputN_Button, with N running from 0 to 9.
        /// </summary>
        public const string Input0ButtonName = "input0_Button";
        public const string Input1ButtonName = "input1_Button";
        public const string Input2ButtonName = "input2_Button";
        public const string Input3ButtonName = "input3_Button";
        public const string Input4ButtonName = "input4_Button";
        public const string Input5ButtonName = "input5_Button";
        public const string Input6ButtonName = "input6_Button";
        public const string Input7ButtonName = "input7_Button";
        public const string Input8ButtonName = "input8_Button";
        public const string Input9ButtonName = "input9_Button";
        /// <summary>
        /// Callers receive the string value, so a constant's name need not match its value, as with
        /// DecimalSeparatorButtonName.
        /// </summary>
        public const string DecimalSeparatorButtonName = "FloatingPoint_Button";
        public const string AddButtonName = "Add_Button";
        public const string SubtractButtonName = "Substract_Button";
        public const string MultiplyButtonName = "Multiply_Button";
        public const string DivideButtonName = "Divide_Button";
        public const string EqualButtonName = "Equals_Button";
        public const string ReciprocalButtonName = "Reciprocal_Button";
        public const string PercentButtonName = "Percent_Button";
        public const string DeleteButtonName = "Delete_Button";
        public const string ClearInputButtonName = "ClearInput_Button";
        public const string ClearButtonName = "ClearEverything_Button";
        public const string NegateButtonName = "Negate_Button";
        public const string SquareRootButtonName = "SquareRoot_Button";
        
        /// <summary>
        /// Memory buttons use a short M prefix: Mc, Mr, Ms, Mplus and Mminus.
        /// </summary>
        public const string MemoryClearButtonName = "Mc_Button";
        public const string MemoryRecallButtonName = "Mr_Button";
        public const string MemoryStoreButtonName = "Ms_Button";
        public const string MemoryPlusButtonName = "Mplus_Button";
        public const string MemoryMinusButtonName = "Mminus_Button";

        /// <summary>
        /// The display and history names end in TextBox rather than _Button.
        /// </summary>
        public const string DisplayTextBoxName = "DisplayTextBox";
        public const string HistoryTextBoxName = "HistoryTextBox";
	}
}
