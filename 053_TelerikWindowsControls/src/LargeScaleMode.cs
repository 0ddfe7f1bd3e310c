namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Specifies how <see cref="RadScheduleView"/> shows apointments' large dates preview. The dates are splited in to groups depending on the selected <see cref="LargeScaleMode"/>.
    /// </summary>
    public enum LargeScaleMode
    {
        /// <summary>
        /// The dates are not splited and all dates are located on one line and they are scalable, unless <see cref="LargeScaleMode"/> is set to other than <c>None</c>. In that case the dates will be splited in grups of months or days.
        /// </summary>
        None,

        /// <summary>
        /// The dates are splited into groups of dates occurring one day after another. Usually one line is not enough to show all dates so more lines are added. 
        /// </summary>
        /// <example>
        /// <code>
        /// [1 Jan 2010] [2 Jan 2010] [3 Jan 2010] 
        /// [6 Feb 2010] [7 Feb 2010] [8 Feb 2010] [9 Feb 2010] [10 Feb 2010] [11 Feb 2010] [12 Feb 2010] [13 Feb 2010] [14 Feb 2010] [15 Feb 2010] [16 Feb 2010]...
        /// </code>
        /// </example>
        Day,

        /// <summary>
        /// Each month is drawn separately and a vertical devider is placed after the month.
        /// </summary>
        /// <example>
        /// <code>
        /// [ Jan 2010 ]|[ Feb 2010 ]|[ Mar 2010 ]|
        ///  1 2 3 4 5 6   1 2 3 4 5 6   1 2 3 4 5
        ///  8 9 10 ...    8 9 10 ...    8 9 10 ...
        /// </code>
        /// </example>
        Month,
    }
}
