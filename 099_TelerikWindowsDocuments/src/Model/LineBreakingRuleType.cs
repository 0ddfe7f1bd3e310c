namespace Telerik.Windows.Documents.Model
{
    public enum LineBreakingRuleType
    {
        NoLineBreaksBefore,
        NoLineBreaksAfter,
        OverflowRule
    }
}
