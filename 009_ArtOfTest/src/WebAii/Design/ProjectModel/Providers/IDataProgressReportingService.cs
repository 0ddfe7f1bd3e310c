using System;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// Defines a progress reporting service
    /// </summary>
    public interface IDataProgressReportingService : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when ever the progress value changes
        /// </summary>
        event Action ProgressChanged;
        /// <summary>
        /// Raised with the new value when IsReporting changes.
        /// </summary>
        event Action<bool> ReportingStateChanged;

        /// <summary>
        /// Gets or sets whether the current progress is indeterminate or not
        /// </summary>
        bool IsIndeterminate { get; set; }

        /// <summary>
        /// Gets or sets whether the service is reporting progress or not
        /// </summary>
        bool IsReporting { get; set; }

        /// <summary>
        /// Gets or sets the total count.
        /// </summary>
        /// <value>The total count.</value>
        int TotalCount { get; set; }

        /// <summary>
        /// Returns the current progress value
        /// </summary>
        int Progress { get; }

        /// <summary>
        /// Increments the Progress property value by the amount specified
        /// </summary>
        /// <param name="completedSoFar">The amount to increment the Progress by</param> 
        void ReportProgress(int completedSoFar = 1);


        /// <summary>
        /// Gets or sets busy text.
        /// </summary>
        /// <value>The busy text.</value>
        string BusyText { get; set; }

        /// <summary>
        /// Gets or sets the name of the operation currently being performed.
        /// </summary>
        /// <value>The name of the operation.</value>
        string OperationName { get; set; }
    }
}
