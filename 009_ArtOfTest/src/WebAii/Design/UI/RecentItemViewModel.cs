/*
 * A view model for one recent item, holding a path and a display title. The title defaults to
 * "Page". ToString returns the path.
 */
using System;
using System.Windows;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using System.IO;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// ViewModel for recent items
    /// </summary>
    public class RecentItemViewModel : ViewModelBase
    {
        #region fields
        private string _path = string.Empty;
        private string _title = "Page";
        #endregion

        #region constructors

        /// <summary>
        /// Create a new recent item
        /// </summary>
        public RecentItemViewModel()
        {

        }

        public RecentItemViewModel(string path, bool isWpf = false)
        {
            _path = path;

            SetTitle(isWpf);
        }

        private void SetTitle(bool isWpf)
        {
            if (isWpf)
            {
                // Takes the text after the last backslash and removes every ".exe"; the match is
                // case-sensitive. Example: C:\Apps\Tool.exe gives "Tool". A path with no backslash
                // gives LastIndexOf -1, so the whole string is used.
                _title = _path.Substring(_path.LastIndexOf(@"\") + 1).Replace(@".exe", string.Empty);
            }
           
        }

        #endregion

        #region properties

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Path
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        #endregion

        #region overrides

        /// <summary>
        /// Returns the path
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return _path;
        }
        #endregion
    }
}
