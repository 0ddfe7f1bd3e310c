namespace Telerik.TestingFramework
{
    /// <summary>
    /// Units that TimeUnitUtilities.TimeUnitsToTimeSpan converts (NtFileTimeTicks are 100 ns).
    /// </summary>
    public enum TimeUnit
    {
        Picoseconds,
        Nanoseconds,
        NtFileTimeTicks,
        Microseconds,
        Milliseconds,
        Seconds,
        /// <summary>Seconds, by its symbol.</summary>
        s = Seconds,
        Minutes,
        Hours,
        Days
    }
}
