/*
 * Rule parameter holding a string value with given placeholder text.
 */
namespace ArtOfTest.Common.Design.Extensibility.Editors
{
    public class StaticStringParameter : RuleParameterEditor<string>
    {
        public StaticStringParameter(string displayText) : base(displayText) { }
    }
}
