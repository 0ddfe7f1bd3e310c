/*
 * Wraps one chunk of search results for progress listeners. FileSearchProviderBase raises it once
 * per full chunk or final remainder, and never with an empty array.
 */
namespace Telerik.Windows.Controls.FileSearch
{
    #region References

    using System;
    using System.Collections.Generic;

    #endregion //End of References

    public class FileSearchProgressChangedEventArgs : EventArgs
    {
        #region Constructors

        public FileSearchProgressChangedEventArgs(IEnumerable<IPropertyValueProvider> files)
        {
            this.Files = files;
        }

        #endregion //End of Constructors

        #region Properties

        public IEnumerable<IPropertyValueProvider> Files { get; private set; }

        #endregion //End of Properties
    }
}
