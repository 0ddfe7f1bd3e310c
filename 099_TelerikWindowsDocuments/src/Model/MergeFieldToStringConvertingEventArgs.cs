namespace Telerik.Windows.Documents.Model
{
    using System;

    /// <summary>
    /// Contains information about the values to be converted to string, when a <see cref="MergeField"/> is being processed.
    /// </summary>
    public class MergeFieldToStringConvertingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="MergeField"/> that is being processed.
        /// </summary>
        public MergeField MergeField { get; private set; }

        /// <summary>
        /// Gets the value which will be inserted in place of the <see cref="MergeField"/> if no event handler is attached to the <see cref="RadDocumentEditor.MergeFieldToStringConverting"/> event.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Gets or sets the converted value which will be inserted in place of the <see cref="MergeField"/>.
        /// </summary>
        public string ConvertedValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeFieldToStringConvertingEventArgs" /> class.
        /// </summary>
        /// <param name="mergeField">The merge field.</param>
        /// <param name="value">The value.</param>
        /// <param name="convertedValue">The converted value.</param>
        public MergeFieldToStringConvertingEventArgs(MergeField mergeField, object value, string convertedValue)
        {
            this.MergeField = mergeField;
            this.Value = value;
            // The constructor's convertedValue is the default text that is inserted if no handler
            // changes it.
            this.ConvertedValue = convertedValue;
        }
    }
}
