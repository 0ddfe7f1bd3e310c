namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The line breaking rules a document uses when it defines none of its own: the characters that no line may start
    /// or end with. The languages the document knows have no such characters, so the rules are empty.
    /// </summary>
    internal static class DefaultLineBreakingRules
    {
        public static LineBreakingRule GetLineBreakingRule(LineBreakingRuleLanguage language, LineBreakingRuleType lineBreakingRuleType, bool isStrict)
        {
            return new LineBreakingRule(language, new char[0]);
        }
    }
}
