/*
 * Models a cloud upload widget: it locates the container div, reads the lists of succeeded and
 * failed files, drives the add button and the operating system file dialog, and reports upload
 * progress. Item lists and remove buttons are built on first access and cached in fields until
 * AssignElement clears them after a successful validation. ModuleName reads the loaded client
 * module, and UploadDialogTitle uses it to choose a window title. Upload passes that title to a
 * FileUploadDialog handler, so the dialog FileSelect opens can be answered with the given path.
 * Progress is not cached, and ProgressBar repeats its lookup on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Design;

namespace Telerik.WebAii.Controls.Html
{
    public class RadCloudUpload : HtmlContainerControl
    {
        #region Fields

        /// <summary>
        /// Set only by the parameterless constructor; the element constructor leaves it null, so
        /// LocatorExpression returns null for instances built that way.
        /// </summary>
        private HtmlFindExpression expressionList;
        private HtmlDiv selectButton;
        private HtmlButton removeButton;
        /// <summary>
        /// These three caches are filled on the first read of RemoveButtons, ListItemsSucceeded and
        /// ListItemsFailed, and AssignElement resets them to null.
        /// </summary>
        private IList<HtmlButton> removeButtons;
        private IList<HtmlListItem> lists;
        private IList<HtmlListItem> listsFailed;
        private IList<HtmlInputFile> inputs;
        private HtmlListItem progressBar;
        private string uploadDialogTitle;

        #endregion

        #region Constructors

        public RadCloudUpload()
        {
            expressionList = InitializeLocator();
        }

        public RadCloudUpload(Element element)
            : base(element)
        {
        }

        #endregion

        #region Properties

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", ID); }
        }

        public HtmlDiv BodyContainer
        {
            get { return Find.ByAttributes("class=~rcuBody").As<HtmlDiv>(); }
        }

        public HtmlDiv ListFailed
        {
            get { return BodyContainer.Find.ByAttributes("class=~rcuFileList rcuFailed").As<HtmlDiv>(); }
        }

        public HtmlDiv ListSucceeded
        {
            // An exact class match, so the failed list, whose class is "rcuFileList rcuFailed", is
            // excluded here; ListFailed uses the contains match instead.
            get { return BodyContainer.Find.ByAttributes("class=rcuFileList").As<HtmlDiv>(); }
        }

        public IList<HtmlListItem> ListItemsFailed
        {
            get
            {
                if (listsFailed == null)
                {
                    // The found items are copied into a new list, so later page changes are not
                    // seen until AssignElement resets the field.
                    listsFailed = new List<HtmlListItem>(ListFailed.Find.AllControls<HtmlListItem>());
                }
                return listsFailed;
            }
        }

        public IList<HtmlListItem> ListItemsSucceeded
        {
            get
            {
                if (lists == null)
                {
                    lists = new List<HtmlListItem>(ListSucceeded.Find.AllControls<HtmlListItem>());
                }
                return lists;
            }
        }

        [Obsolete("Use SelectButtons instead")]
        public HtmlDiv SelectButton
        {
            // Set in AssignElement from the div with class rcuFileSelect; it stays null until an
            // element has been assigned and validated.
            get { return selectButton; }
        }

        [Obsolete("Use RemoveButtons instead")]
        public HtmlButton RemoveButton
        {
            get { return removeButton; }
        }

        public IList<HtmlButton> RemoveButtons
        {
            get
            {
                if (removeButtons == null)
                    removeButtons = new List<HtmlButton>(BodyContainer.Find.AllByAttributes<HtmlButton>("class=~rcuButton rcuRemoveButton"));
                return removeButtons;
            }
        }

        public int AllFilesCount
        {
            get
            {
                // Counts every list item under the body, succeeded and failed alike, with a fresh
                // lookup on each read.
                return BodyContainer.Find.AllByAttributes<HtmlListItem>().Count;
            }
        }

        public HtmlListItem ProgressBar
        {
            get
            {
                // A lookup that finds nothing surfaces as a NullReferenceException and is
                // swallowed. Null is then returned, so no bar is reported after uploading ends.
                try { this.progressBar = BodyContainer.Find.ByAttributes("class=~rcuLIUploading").As<HtmlListItem>(); }
                catch (NullReferenceException) { this.progressBar = null; }

                return this.progressBar;
            }
        }

        public bool ProgressVisible
        {
            // Reading ProgressBar runs its lookup again, so each read reflects the current page.
            get { return ProgressBar != null; }
        }

        public CloudUploadModuleType ModuleName
        {
            get
            {
                string moduleName = this.CallMethod<string>("get_loadedModuleName()");

                Type CloudUploadType = typeof(CloudUploadModuleType);
                // The client reports "File API" with a space; removing it gives "FileAPI", the
                // enum member name. Any other name must match an enum member exactly, or
                // Enum.Parse throws ArgumentException.
                if (moduleName == "File API")
                {
                    return (CloudUploadModuleType)Enum.Parse(CloudUploadType, moduleName.Replace(" ", ""));
                }

                return (CloudUploadModuleType)Enum.Parse(CloudUploadType, moduleName);
            }
        }

        #endregion

        #region Methods

        public void ButtonClick(int index)
        {
            // The index must fall within RemoveButtons; Refresh follows the click because removing
            // a file changes the page that the cached lists were read from.
            RemoveButtons[index].Click();
            Refresh();
        }

        public string UploadDialogTitle
        {
            get
            {
                // Example: the FileAPI module in Chrome gives "Open". A module not listed here
                // keeps the field's previous value, which is null if no title was chosen before.
                switch (this.ModuleName)
                {
                    case CloudUploadModuleType.IFrame:
                        this.uploadDialogTitle = "Choose File To Upload";
                        break;
                    case CloudUploadModuleType.FileAPI:
                        if (base.OwnerBrowser.BrowserType == BrowserType.FireFox)
                        {
                            this.uploadDialogTitle = "File Upload";
                        }
                        else if (base.OwnerBrowser.BrowserType == BrowserType.Chrome)
                        {
                            this.uploadDialogTitle = "Open";
                        }
                        else
                        {
                            this.uploadDialogTitle = "Upload file";
                        }
                        break;
                }

                return this.uploadDialogTitle;
            }
        }

        /// <summary>
        /// Select files in the Telerik Add/Upload dialog
        /// </summary>
        /// <param name="scrollToVisibleType">Optional. Type of scrolling when scrolling the element into the visible area</param>
        public void FileSelect(ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.ScrollIfNotVisibleForClick)
        {
            HtmlControl addButton = Find.ByAttributes<HtmlSpan>(new string[] { "class=~rcuFileWrap rcuButton" });
            // Scrolls this control, not the button, into view, then hovers before clicking the add
            // span.
            ScrollToVisible(scrollToVisibleType);
            addButton.MouseHover();
            addButton.MouseClick();
        }

        /// <summary>
        /// Selects files in the file open dialog and monitors it
        /// </summary>
        /// <param name="filePath">Path to the file to select</param>
        public void Upload(string filePath, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.ScrollIfNotVisibleForClick)
        {
            FileUploadDialog fileDialog = new FileUploadDialog(base.OwnerBrowser, filePath, DialogButton.Open, UploadDialogTitle);

            // The handler is registered before the click so that the dialog opened by FileSelect
            // is caught.
            Manager.Current.DialogMonitor.AddDialog(fileDialog);

            // Records whether monitoring was already running, so that at the end the monitor is
            // stopped only if it was off before this call.
            bool monitorState = Manager.Current.DialogMonitor.IsMonitoring;
            Manager.Current.DialogMonitor.Start();
            if (!monitorState)
                Manager.Current.DialogMonitor.Start();

            FileSelect(scrollToVisibleType);

            // Waits for the page first, then blocks until the handler has filled in the path and
            // pressed Open.
            base.OwnerBrowser.WaitUntilReady();
            fileDialog.WaitUntilHandled();

            if (!monitorState)
                Manager.Current.DialogMonitor.Stop();

            // Removing the handler keeps it from answering later dialogs.
            Manager.Current.DialogMonitor.RemoveDialog(fileDialog);
        }

        /// <summary>
        /// Returns true if after the upload from the dialog the file with the specific index was uploaded successfully
        /// </summary>
        /// <param name="index"> Index of the file in the list </param>
        /// <returns></returns>
        public bool FileWithIndexUploadedSuccessfully(int index)
        {
            // Bounds check against the cached list, e.g. with two items, index 2 gives false.
            if (this.ListItemsSucceeded.Count <= index)
            {
                return false;
            }

            // A contains test on the item's class attribute.
            return this.ListItemsSucceeded[index].CssClass.Contains("rcuLISucceeded");
        }

        /// <summary>
        /// Returns true if the progress should be shown.
        /// </summary>
        /// <param name="index"> Index of the file in the list </param>
        /// <returns></returns>
        public bool InlineProgressShownForFile(int index)
        {
            var fileINList = BodyContainer.Find.AllByAttributes<HtmlListItem>(); //All files in the upload list

            // An index past the last item, or an empty list, gives false.
            if (fileINList.Count <= index || AllFilesCount == 0)
            {
                return false;
            }

            // The index is only bounds-checked: the result is true when any uploading item exists,
            // not necessarily the one at index.
            return ProgressBar == null ? false : ProgressVisible;

        }

        /// <summary>
        /// Returns the name of the file with the specific index
        /// </summary>
        /// <param name="index"> Index of the file in the list</param>
        /// <returns></returns>
        public string NameOfTheFileWithIndex(int index)
        {
            var allFiles = BodyContainer.Find.AllByAttributes<HtmlListItem>();

            if (allFiles.Count <= index || AllFilesCount == 0)
            {
                // An index out of range gives an empty string instead of throwing.
                return string.Empty;
            }

            // Reads the text of the span with class rcuLIUploading inside the item at this index.
            return allFiles[index].Find.ByAttributes("class=~rcuLIUploading").As<HtmlSpan>().InnerText;
        }

        #endregion

        #region Methods

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The caches are cleared only when validation succeeds, so the lazy properties then
            // rebuild from the newly assigned element.
            if (ValidateControl())
            {
                inputs = null;
                lists = null;
                listsFailed = null;
                removeButtons = null;

                selectButton = Find.ByAttributes<HtmlDiv>(new string[] { "class=~rcuFileSelect" });
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        #endregion

        #region Private Methods
        private HtmlFindExpression InitializeLocator()
        {
            return new HtmlFindExpression("class=~RadCloudUpload RadCloudUpload", "TagName=div");
        }

        private HtmlInputButton FindInputByClass(string cssClass)
        {
            return Find.ByAttributes<HtmlInputButton>(new string[] { "class=" + cssClass });

        }
        #endregion
    }
}
