/*
 * Rule parameter choosing a StringCompareType; it shows "compare?" until a value is selected.
 */
namespace ArtOfTest.Common.Design.Extensibility.Editors
{
    public class StringCompareParameter : RuleParameterEditor<StringCompareType>
    {
        public StringCompareParameter()
            : base("compare?")
        {
            
        }
    }
}
