namespace Telerik.Windows.Controls
{
    /// <summary>Represetns a strongly-typed collection, which stores data about values also called keypoints, within the time range of the <see cref="RadCalendar"/> control. These keypoints are used to position the <see cref="Appointment"/> elements in the <see cref="RadScheduleView"/>.</summary>
    /// <remarks>If keypoints are provided, the beginning of the day is always used as a keypoint value.</remarks>
    public interface IValuesContainer
    {
        /// <summary>Gets the count of the keypoints within a time range.</summary>
        int Count { get; }

        /// <summary>Gets the number of the end of the time range in which a <paramref name="value"/> is located. </summary>
        /// <param name="value">A value that will be searched for in the time ranges.</param>
        /// <returns>The number of the end of the time range in which a <paramref name="value"/> is located.</returns>
        int GetIndex(double value);

        /// <summary>Gets the value of the end of the range with a given number.</summary>
        /// <param name="endIndex">The number of the end of the range.</param>
        /// <returns>A double value, that represents the end of the range with a given number.</returns>
        double GetValue(int endIndex);
    }
}
