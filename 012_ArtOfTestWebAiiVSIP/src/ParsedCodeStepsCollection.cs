/*
 * Stores parsed coded steps keyed by function name, so duplicate function names are rejected.
 */
namespace ArtOfTest.WebAiiVSIP
{
    class ParsedCodeStepsCollection : System.Collections.ObjectModel.KeyedCollection<string, ParsedCodedStep>
    {
        protected override string GetKeyForItem(ParsedCodedStep item)
        {
            return item.FunctionName;
        }
    }
}
