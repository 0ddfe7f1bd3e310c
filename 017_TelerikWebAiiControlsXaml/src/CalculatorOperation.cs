/*
 * Enumerates calculator key actions; the ten digit inputs come first, so Input_0 through Input_9
 * have the underlying values 0 to 9 and DecimalSeparator is 10.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum CalculatorOperation
    {
        Input_0,
        Input_1,
        Input_2,
        Input_3,
        Input_4,
        Input_5,
        Input_6,
        Input_7,
        Input_8,
        Input_9,
        DecimalSeparator,
        Add,
        Subtract,
        Multiply,
        Divide,
        Equal,
        Reciprocal,
        Percent,
        Delete,
        ClearInput,
        Clear,
        Negate,
        SquareRoot,
        MemoryClear,
        MemoryRecall,
        MemoryStore,
        MemoryPlus,
        MemoryMinus
    }
}
