namespace Telerik.TestStudio.Shared.Communication.Enums
{
    /// <summary>
    /// The unit of a report's sliding period (ReportDefinition.SlidingPeriodUnit): the period is
    /// SlidingPeriodLength of these units back from today.
    /// </summary>
    public enum SlidingPeriodUnitType
    {
        Day,
        Week,
        Month,
        Year,
    }
}
