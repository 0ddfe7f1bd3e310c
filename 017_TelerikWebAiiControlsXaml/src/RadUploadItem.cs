using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents an file element of the RadUpload control.
    /// </summary>
    public class RadUploadItem : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        #region Public Properties and Indexers

        /// <summary>
        /// Gets the internal RadProgressBar.
        /// </summary>
        public RadProgressBar ProgressBar
        {
            get
            {
                return Find.ByName<RadProgressBar>("FileProgressBar");
            }
        }

        /// <summary>
        /// [Deprecated] use .Text instead.
        /// </summary>
        [Obsolete("Use .Text instead.")]
        public string FileName
        {
            get
            {
                return this.Text;
            }
        }

        /// <summary>
        /// Gets the size of the file with format with format: (CurrentSize) of (InitialSize).
        /// </summary>
        public string FileSize
        {
            get 
            {
                // The first StackPanel under the item is taken as the size text.
                StackPanel panel = Find.ByType<StackPanel>();

                if (panel == null)
                {
                    return string.Empty;
                }

                return panel.Text;
            }
        }

        /// <summary>
        /// Gets the index of the uploaded file.
        /// </summary>
        public int ItemIndex
        {
            get
            {
                // The position among sibling tags of the same kind.
                return AbsoluteSiblingTagIndex;
            }
        }

        #endregion

        #region Properties

        private Path IconDelete
        {
            get
            {
                return Find.ByName<Path>("IconDelete");
            }
        }

        #endregion

        /// <summary>
        /// Deletes the file.
        /// </summary>
        public void Delete()
        {
            // Clicks the delete icon as a user. A missing "IconDelete" path throws.
            IconDelete.User.Click();
        }
    }
}
