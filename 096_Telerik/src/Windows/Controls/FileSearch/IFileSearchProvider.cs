namespace Telerik.Windows.Controls.FileSearch
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An item whose properties are read by name (a found file or folder).
    /// </summary>
    public interface IPropertyValueProvider
    {
        IEnumerable<string> GetPropertyNames();

        object GetPropertyValue(string propertyName);
    }

    /// <summary>
    /// Searches files by a pattern under a folder, reporting the found items as it goes.
    /// </summary>
    public interface IFileSearchProvider
    {
        event EventHandler<FileSearchProgressChangedEventArgs> FileSearchProgressChanged;

        event EventHandler<FileSearchCompletedEventArgs> FileSearchCompleted;

        void SearchAsync(string pattern, string dirPath);

        void CancelCurrentSearchAsync();
    }
}
