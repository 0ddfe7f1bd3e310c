/*
 * Rule parameter choosing a NumberCompareType; it shows "compare?" until a value is selected.
 */
namespace ArtOfTest.Common.Design.Extensibility.Editors
{
    public class NumberCompareParameter : RuleParameterEditor<NumberCompareType>
    {
        public NumberCompareParameter()
            : base("compare?")
        {
            
        }
    }
}
