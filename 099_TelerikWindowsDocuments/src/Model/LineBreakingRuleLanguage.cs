namespace Telerik.Windows.Documents.Model
{
    public enum LineBreakingRuleLanguage
    {
        None,
        NotApplicable
    }
}
