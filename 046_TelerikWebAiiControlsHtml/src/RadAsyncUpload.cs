using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A telerik RadControl that wraps around a &lt;div&gt; that provides file upload support within a web page.
    /// </summary>
    public class RadAsyncUpload : HtmlContainerControl
    {
        #region Private members
        /// <summary>
        /// Lookup variable to find to the &lt;div&gt; element that represents the RadUpload.
        /// </summary>
        private HtmlFindExpression expressionList;

        /// <summary>
        /// Represents the ListContainer element of the RadUpload control.
        /// </summary>
        public HtmlUnorderedList ListContainer
        {
            // Looked up fresh on every read and never cached, so it always reflects the current
            // rendering. The "=~" match is a partial class match, so the list is found even when
            // extra classes are present.
            get
            {
                return Find
                    .ByAttributes("class=~ruInputs")
                    .As<HtmlUnorderedList>();
            }
        } 

        /// <summary>
        /// Represents the Select Button Span element Lightweight RadUpload Control.
        /// </summary>
        private HtmlSpan selectButtonSpan;

        /// <summary>
        /// Represents the collection of the Remove Button Span element Lightweight RadUpload Control.
        /// </summary>
        private IList<HtmlSpan> removeButtonSpan;

        /// <summary>
        /// Represents the Select Button element of the RadUpload control.
        /// </summary>
        private HtmlInputButton selectButton;

        /// <summary>
        /// Represents the Remove Button element of the RadUpload control.
        /// </summary>
        private HtmlInputButton removeButton;

        /// <summary>
        /// Represents the collection of the Select Buttons of the RadUpload control.
        /// </summary>
        private IList<HtmlInputButton> selectButtons;

        /// <summary>
        /// Represents the collection of the Remove Buttons of the RadUpload control.
        /// </summary>
        private IList<HtmlInputButton> removeButtons;

        /// <summary>
        /// Represents the collection of items in the list of files.
        /// </summary>
        private IList<HtmlListItem> lists;
       
        /// <summary>
        /// Represents the collection of the input files of the RadUpload control.
        /// </summary>
        private IList<HtmlInputFile> inputs;

        /// <summary>
        /// Represents the Upload Progress Area (the "drop area").
        /// </summary>
        private HtmlDiv progressArea;

        /// <summary>
        /// Gets the Title of the file browser dialog.
        /// </summary>
        private string uploadDialogTitle;

        /// <summary>
        /// Get the domain name, shown in the file brower dialog.
        /// </summary>
        private string domainName;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Telerik.WebAii.Controls.Html.RadAsyncUpload" /> class.
        /// </summary>
        public RadAsyncUpload()
        {
            // Only the parameterless constructor sets the locator. A wrapper built from an already
            // found element leaves LocatorExpression null.
            expressionList = InitializeLocator();
        }

        /// <summary>
        /// Create a RadAsyncUpload wrapper around an existing, already found, Element.
        /// </summary>
        /// <param name="element">The found div element</param>
        public RadAsyncUpload(Element element) : base(element)
        { }

        #region Public properties
        /// <summary>
        /// The expression that will be used to find this AsyncUpload Control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// Return a client side locator that can be used with eval client side to locate this element.
        /// Example usage: string res = manager.MainDocumentWindow.CallMethod&lt;string&gt;("eval", button.ClientSideLocator + ".type");
        /// </summary>
        public override string ClientSideLocator
        {
            // Yields a client-side expression such as "$find('ctl00_cph1_RadAsyncUpload1')", built
            // from the control's ID.
            get { return string.Format("$find('{0}')", this.ID); }
        }

        /// <summary>
        /// Returns the RenderMode of the RadAsyncUpload control (Classic, Native, Mobile, Lightweight).
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // The client object exposes its render mode as a number. The switch maps 1 to
                    // Classic, 2 to Lightweight, 3 to Native and 4 to Mobile.
                    int renderMode = this.CallMethod<int>("_renderMode");
                    RenderMode currentRenderMode = RenderMode.Classic;
                    switch (renderMode)
                    {
                        case 1:
                            return RenderMode.Classic;
                        case 2:
                            return RenderMode.Lightweight;
                        case 3:
                            return RenderMode.Native;
                        case 4:
                            return RenderMode.Mobile;
                        default:
                            // Any value outside 1 to 4 falls back to Classic.
                            return currentRenderMode;
                    }
                }
                catch (Exception e)
                {
                    // Only a failed client call is treated as Classic. Every other exception is
                    // rethrown, and because it goes through "throw e", the original stack trace is
                    // replaced.
                    if (e.GetType().Equals(typeof(ExecuteCommandException)))
                        return RenderMode.Classic;
                    else
                        throw e;
                }
            }
        }

        /// <summary>
        /// A collection of list items representing every file added to the RadUpload.
        /// </summary>
        public IList<HtmlListItem> ListItems
        {
            get
            {
                // The list is cached until AssignElement clears it, so callers see items added
                // after the last Refresh only once Refresh has been called.
                if (lists == null)
                {
                    lists = new List<HtmlListItem>(ListContainer.Find.AllControls<HtmlListItem>());
                }
                return lists;
            }
        }
        

        /// <summary>
        /// HtmlInputButton that represents the select button of the RadUpload control.
        /// </summary>
        [Obsolete("Use SelectButtons instead")]
        public HtmlInputButton SelectButton
        {
            // This stays null until AssignElement has run with a control that passes validation.
            get { return selectButton; }
        }

        /// <summary>
        /// HtmlInputButton that represents the remove button of the RadUpload control.
        /// </summary>
        [Obsolete("Use RemoveButtons instead")]
        public HtmlInputButton RemoveButton
        {
            get { return removeButton; }
        }

        /// <summary>
        /// A colletion of HtmlInputButton that represents the select buttons of the RadUpload control.
        /// </summary>
        public IList<HtmlInputButton> SelectButtons
        {
            get
            {
                if (selectButtons == null)
                {
                    // The search is scoped to ListContainer, so buttons outside the ruInputs list
                    // are not collected. The result is cached until the next AssignElement.
                    selectButtons = new List<HtmlInputButton>(ListContainer.Find
                                                                        .AllByAttributes<HtmlInputButton>("class=~ruButton ruBrowse"));
                }
                return selectButtons;
            }
        }

        /// <summary>
        /// A colletion of HtmlInputButton that represents the remove buttons of the RadUpload control.
        /// </summary>
        public IList<HtmlInputButton> RemoveButtons
        {
            get
            {
                if (removeButtons == null)
                {
                    removeButtons = new List<HtmlInputButton>(ListContainer.Find
                                                                        .AllByAttributes<HtmlInputButton>("class=~ruButton ruRemove"));
                }
                return removeButtons;
            }
        }

        /// <summary>
        /// HtmlInputButton that represents the Select Button Span element Lightweight RadUpload control.
        /// </summary>
        public HtmlSpan SelectButtonLightweight
        {
            get
            {
                // This is searched again on every read and finds only the first match. That is why
                // FileSelect cannot pick a button by index in Lightweight mode.
                selectButtonSpan =
                    this.Find
                    .ByAttributes("class=~ruButton ruBrowse")
                    .As<HtmlSpan>();
                return selectButtonSpan;
            }
        }

        /// <summary>
        /// HtmlInputButton that represents the Remove Button Span element Lightweight RadUpload control.
        /// </summary>
        public IList<HtmlSpan> RemoveButtonsLightweight
        {
            get
            {
                if (removeButtonSpan == null)
                {
                    // The collection is cached just like RemoveButtons. ButtonClick refreshes
                    // after a Lightweight click, so this list is rebuilt on the next read.
                    removeButtonSpan =
                        new List<HtmlSpan>(ListContainer.Find
                                                    .AllByAttributes<HtmlSpan>("class=~ruButton ruRemove"));
                }
                return removeButtonSpan;
            }
        }

        /// <summary>
        /// The number of uploaded files.
        /// </summary>
        public int UploadedFilesCount
        {
            get
            {
                // One of the HtmlListItems is a "browse" button.
                // This means that in order to calculate the count of the uploaded files in the AsyncUpload
                // we need to subtract 1 from all of the list items' count.
                return (this.ListItems.Count - 1);
            }
        }

        /// <summary>
        /// Boolean value that indicates whether the AsyncUpload has a progress area.
        /// </summary>
        public bool HasProgressArea
        {
            get
            {
                // The progress area is located once per AssignElement, searching the whole parent
                // form rather than only this control.
                return !(this.progressArea == null);
            }
        }

        //// <summary>
        //// Boolean value that indicates whether the progress area is visible.
        //// </summary>
        public bool ProgressAreaVisible
        {
            get
            {
                // When no progress area exists, the && stops the check before CssClass is read on
                // a null reference.
                return this.HasProgressArea && !this.progressArea.CssClass.Contains("RadUploadProgressAreaHidden");
            }
        }

        /// <summary>
        /// Boolean value that indicates whether the FileInput tag of the RadUpload control is hidden.
        /// </summary>
        public bool HideFileInput
        {
            // This reads the same client field as InlineProgressEnabled, so both properties always
            // return the same value.
            get { return this.CallMethod<bool>("_enableInlineProgress"); }
        }

        /// <summary>
        /// Boolean value that indicates whether the inline progress is enabled.
        /// </summary>
        public bool InlineProgressEnabled
        {
            get { return this.CallMethod<bool>("_enableInlineProgress"); }
        }

        /// <summary>
        /// Returns the name of the currently loaded render module.
        /// </summary>
        public AsyncUploadModuleType ModuleName
        {
            get
            {
                string moduleName = this.CallMethod<string>("get_loadedModuleName()");
                Type toParse = typeof(AsyncUploadModuleType);

                // This handler of the string "File API" is needed because the file API module has a name in the format "File API"
                // and a call to this.CallMethod<string>("get_loadedModuleName()"); returns the a string in format "File API"
                // but the Enum.Parse method handles only a string in the format "FileAPI"
                if (moduleName == "File API")
                {
                    // For example, "File API" becomes "FileAPI" before parsing. Any other name
                    // must match an AsyncUploadModuleType member exactly, or Enum.Parse throws.
                    return (AsyncUploadModuleType)Enum.Parse(toParse, moduleName.Replace(" ", ""));
                }

                return (AsyncUploadModuleType)Enum.Parse(toParse, moduleName);
            }
        }

        /// <summary>
        /// Returns whether multiple files can be selected from a file browser dialog. Supported only in Flash and HTML 5 File API
        /// </summary>
        public bool MultipleFileSelection
        {
            get { return this.CallMethod<bool>("get_multipleFileSelectionEnabled()"); }
        }

        /// <summary>
        /// Indicates whether the RadUpload control is uploading files.
        /// </summary>
        public bool IsUploading
        {
            get
            {
                return this.CallMethod<bool>("_isUploading()");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Simulates clicking on either remove button. This means either RemoveButtons or RemoveButtonsLightweight.
        /// </summary>
        /// <param name="index">The index(of the collection) of the RadUpload list item you want to remove.</param>
        public void ButtonClick(int index)
        {
            switch (this.RenderMode)
            {
                case RenderMode.Classic:
                    // Every case refreshes after the click, so the cached lists pick up the
                    // removal. The index is taken from the list as it stood before the click.
                    RemoveButtons[index].Click();
                    this.Refresh();
                    break;
                case RenderMode.Lightweight:
                    // Refresh after the click, so the cached collections drop the removed item.
                    RemoveButtonsLightweight[index].Click();
                    this.Refresh();
                    break;
                default:
                    RemoveButtons[index].Click();
                    this.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Gets the list of allowed file extensions to upload.
        /// </summary>
        /// <returns>The list of allowed file extensions</returns>
        public IList<string> FileExtensions
        {
            get
            {
                // The client returns a comma-joined string, for example "jpg,png". Null or empty
                // yields an empty list, never a list holding one empty entry.
                string extensions = this.CallMethod<string>("get_allowedFileExtensions().toString()");
                if (string.IsNullOrEmpty(extensions))
                {
                    return new List<string>();
                }

                return extensions.Split(',').ToList<string>();
            }
        }

        /// <summary>
        /// Gets the files extensions in one string
        /// </summary>
        /// <returns>The files extension as a string</returns>
        public string FileExtensionsString
        {
            get
            {
                string extensions = string.Empty;
                // Each FileExtensions access calls the client again, so this loop makes one client
                // round trip per extension. For example, "jpg,png" yields "jpg; png; ", with a
                // trailing separator.
                int extensionsCount = FileExtensions.Count;

                for (int i = 0; i < extensionsCount; i++)
                {
                    extensions += FileExtensions[i].ToString() + "; ";
                }

                return extensions;
            }
        }

        /// <summary>
        /// Gets the count of the initally rendered file inputs in the HTML code. This count does not include the dynamically added file inputs.
        /// </summary>
        /// <returns>The files count</returns>
        public int InitialFileInputCount
        {
            get
            {
                return this.CallMethod<int>("get_initialFileInputsCount()");
            }
        }

        /// <summary>
        /// Gets the dialog tile of the open file dialog.
        /// </summary>
        /// <returns>The string of the dialog title</returns>
        public string UploadDialogTitle
        {
            get
            {
                AsyncUploadModuleType moduleName = this.ModuleName;
                string domainAddress = this.OwnerBrowser.Url.Substring(7); // Cuts the http:// part, example http://localhost:60006/TestWebsite/Async-Upload/DefaultCS.aspx
                string[] parts = domainAddress.Split('/');
                //// parts[0] - Hole domain, example: localhost:60006
                this.domainName = parts[0];

                // The title must match the native dialog exactly for FileUploadDialog to find it.
                // Module types not listed in the switch keep whatever title was stored by an
                // earlier read, or null.
                switch (moduleName)
                {
                    case AsyncUploadModuleType.Silverlight:
                        this.uploadDialogTitle = "Open";
                        break;
                    case AsyncUploadModuleType.IFrame:
                        this.uploadDialogTitle = "Choose File To Upload";
                        break;
                    case AsyncUploadModuleType.FileAPI:
                        if (this.OwnerBrowser.BrowserType == BrowserType.InternetExplorer)
                        {
                            this.uploadDialogTitle = "File Upload";
                        }
                        else if (this.OwnerBrowser.BrowserType == BrowserType.FireFox)
                        {
                            this.uploadDialogTitle = "Open";
                        }
                        else
                        {
                            this.uploadDialogTitle = "Upload file";
                        }
                        break;
                    case AsyncUploadModuleType.Flash:
                        if (this.MultipleFileSelection)
                        {
                            // The Flash dialog title contains the host and port, for example
                            // "Select file to upload by localhost:60006".
                            this.uploadDialogTitle = "Select file(s) to upload by " + this.domainName + "";
                        }
                        else
                        { 
                            this.uploadDialogTitle = "Select file to upload by " + this.domainName + "";
                        }
                        break;
                }
                return this.uploadDialogTitle;
            }
        }

        /// <summary>
        /// Returns the collection if HtmlInputFiles in the RadAsyncUpload.
        /// </summary>
        private IList<HtmlInputFile> InputFiles
        {
            get
            {
                if (inputs == null)
                {
                    // This collection is cached and cleared in AssignElement, the same way as the
                    // other lists.
                    inputs = new List<HtmlInputFile>(this.Find.AllControls<HtmlInputFile>());
                }
                return inputs;
            }
        }

        /// <summary>
        /// Simulates the browser's file browser dialog to select a file to upload.
        /// Make sure you have added a WebAii LocalDialogHandler or any other compatible LocalDialogHandler to ensure the open file
        /// dialog shows up.
        /// The Select button is filtered by index since the user can add more than one file. This way every select button will "open"
        /// a different file browser dialog.
        /// InnerHtml example of a RadUpload missing the attribute File Inputs Count: { class="RadUpload RadUpload_Office2007 RadUpload_Office2007_Blackout" id="ctl00_cph1_RadUpload1" style="width:400px;" }
        /// In this case the input files will be 1.
        /// InnerHtml example of a RadUpload with the File Inputs Count = 5:  { class="RadUpload RadUpload_Office2007 RadUpload_Office2007_Blackout" id="ctl00_cph1_RadUpload2" style="width:400px;" fileinputscount="5" }
        /// </summary>
        /// <param name="index">The index of the item in the collection of the selected buttons.</param>
        public void FileSelect(int index, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.None)
        {
            // There are two different InnerHtml examples of the select button in the RadAsyncUpload.
            // One of them contains the attribute fileinputscount.

            HtmlControl selectButton = null;
            if (this.RenderMode == RenderMode.Lightweight)
            {
                selectButton = this.SelectButtonLightweight;
            }
            else
            {
                // A button is chosen by index only when several inputs were rendered and multiple
                // selection is off. In every other case the first button is used, and index is
                // ignored.
                selectButton = InitialFileInputCount > 1 && !this.MultipleFileSelection ? this.SelectButtons[index] : this.SelectButtons[0];
            }

            // The control is scrolled into view before the hover, so the mouse click lands on the
            // visible button.
            this.ScrollToVisible(scrollToVisibleType);
            selectButton.MouseHover();
            selectButton.MouseClick();
        }

        /// <summary>
        /// Simulates the browser's file browser dialog to select a file to upload.
        /// Make sure you have added a WebAii LocalDialogHandler or any other compatible LocalDialogHandler to ensure the open file
        /// dialog shows up.
        /// The Select button is filtered by index since the user can add more than one file. This way every select button will "open"
        /// a different file browser dialog.
        /// InnerHtml example of a RadUpload missing the attribute File Inputs Count: { class="RadUpload RadUpload_Office2007 RadUpload_Office2007_Blackout" id="ctl00_cph1_RadUpload1" style="width:400px;" }
        /// In this case the input files will be 1.
        /// InnerHtml example of a RadUpload with the File Inputs Count = 5:  { class="RadUpload RadUpload_Office2007 RadUpload_Office2007_Blackout" id="ctl00_cph1_RadUpload2" style="width:400px;" fileinputscount="5" }
        /// </summary>
        /// <param name="index">The index of the item in the collection of the selected buttons.</param>
        /// <param name="offset">Specifies the Y direction in the browser to visualize correct file selection with the cursor.</param>
        public void FileSelect(int index, int offset, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.None)
        {
            // There are two different InnerHtml examples of the select button in the RadAsyncUpload.
            // One of them contains the attribute fileinputscount.

            HtmlControl selectButton = null;
            if (this.RenderMode == RenderMode.Lightweight)
            {
                selectButton = this.SelectButtonLightweight;
            }
            else
            {
                // This uses the same button choice as the overload without an offset.
                selectButton = InitialFileInputCount > 1 && !this.MultipleFileSelection ? this.SelectButtons[index] : this.SelectButtons[0];
            }

            this.ScrollToVisible(scrollToVisibleType);
            // The offset is a vertical scroll in pixels, applied after ScrollToVisible, so the
            // final position equals the visible position plus the offset.
            this.OwnerBrowser.ScrollBy(0, offset);
            selectButton.MouseHover();
            selectButton.MouseClick();
        }

        /// <summary>
        /// Selects and uploads a file specified by the user.
        /// </summary>
        /// <param name="index">The index of the match select button.</param>
        /// <param name="filePath">The file path of the file to be uploaded.</param>
        public void Upload(int index, string filePath, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.None)
        {
            // Create the file upload dialog instance and add it to the DialogMonitor.
            FileUploadDialog fileUploadDialog = new FileUploadDialog(this.OwnerBrowser, filePath, DialogButton.OPEN, UploadDialogTitle);
            // The dialog is registered before the click opens it, so the monitor can handle it as
            // soon as it appears.
            Manager.Current.DialogMonitor.AddDialog(fileUploadDialog);

            // Check if the dialog monitor is running and store the information to start and stop the monitor around the operation when needed.
            bool isMonitoring = Manager.Current.DialogMonitor.IsMonitoring;
            Manager.Current.DialogMonitor.Start();

            // Start the DialogMonitor, triggers the dialog edit box filling and the OK button is clicked after the dialog shows.
            if (!isMonitoring)
            {
                Manager.Current.DialogMonitor.Start();
            }

            FileSelect(index, scrollToVisibleType);

            OwnerBrowser.WaitUntilReady();
            // This blocks until the monitor has filled in the path and pressed Open. The wait only
            // finishes if the dialog title matched UploadDialogTitle.
            fileUploadDialog.WaitUntilHandled();

            // Stop the DialogMonitor (if it was stopped at the beggining)
            if (!isMonitoring)
            {
                Manager.Current.DialogMonitor.Stop();
            }

            // The handler is removed so that a later upload with a different file path does not
            // have this stale dialog handler answering it.
            Manager.Current.DialogMonitor.RemoveDialog(fileUploadDialog);
        }

        /// <summary>
        /// Checks if the file with specified index has been uploaded successfully.
        /// This can work with all render modes CLASSIC, LIGHTWEIGHT, NATIVE, MOBILE
        /// </summary>
        /// <param name="index">Index of the element to be checked</param>
        /// <returns>True/False</returns>
        public bool FileWithIndexUploadedSuccessfully(int index)
        {
            // Every listitem represents the file browse button or the uploaded file.
            if (this.ListItems.Count <= index)
            {
                return false;
            }

            switch(this.RenderMode)
            {
                case RenderMode.Classic :                    
                    // The span is looked up before Refresh, and Refresh resets the cached lists,
                    // so this read must happen first.
                    HtmlSpan progressCl = this.ListItems[index].Find.ByAttributes("class=~ruUploadProgress").As<HtmlSpan>();
                    this.Refresh();
                    return progressCl.CssClass.Contains("ruUploadSuccess");
                case RenderMode.Lightweight:
                    HtmlSpan progressLw = this.ListItems[index].Find.ByAttributes("class=~ruUploadProgress").As<HtmlSpan>();
                    this.Refresh();
                    // In Lightweight mode the success class sits on the parent list item, not on
                    // the progress span itself.
                    return progressLw.Parent<HtmlListItem>().CssClass.Contains("ruUploadSuccess");       
                default :                    
                    HtmlSpan progress = this.ListItems[index].Find.ByAttributes("class=~ruUploadProgress").As<HtmlSpan>();
                    this.Refresh();
                    return progress.CssClass.Contains("ruUploadSuccess");
            }
        }

        /// <summary>
        /// Checks if the inline progress is started for a file with defined index.
        /// </summary>
        /// <param name="index">Index of the element to be checked</param>
        /// <returns>True/False</returns>
        public bool InlineProgressShownForFile(int index)
        {
            if (this.ListItems.Count <= index)
            {
                return false;
            }

            // When only the browse item exists, no file has been added yet, so nothing can show
            // progress.
            if (this.UploadedFilesCount == 0)
            {
                return false;
            }

            // ChildNodes[0] throws if the wrap span has no children. The null check below does not
            // cover that case.
            HtmlControl progressDiv = this.ListItems[index].Find
                                                            .ByAttributes("class=~ruFileProgressWrap")
                                                            .As<HtmlSpan>()
                                                            .ChildNodes[0].As<HtmlSpan>();
            if (progressDiv == null)
            {
                return false;
            }

            string ajaxDivContent = progressDiv.CssClass;
            return ajaxDivContent.Contains("ruProgressStarted");
        }

        /// <summary>
        /// Gets the name of the file with the specified index.
        /// </summary>
        /// <param name="index">Index of the file in the collection.</param>
        /// <returns>File name - as a string</returns>
        public string NameOfTheFileWithIndex(int index)
        {
            if (this.ListItems.Count <= index)
            {
                return string.Empty;
            }

            if (this.UploadedFilesCount == 0)
            {
                return string.Empty;
            }

            // In Classic markup, the progress span's text holds the file name.
            HtmlSpan infoDiv = this.ListItems[index].Find.ByAttributes("class=~ruUploadProgress").As<HtmlSpan>();
            if (infoDiv == null)
            {
                return string.Empty;
            }

            return infoDiv.InnerText;
        }

        /// <summary>
        /// find the elements of this control and set them as sub-elements of this control.
        /// this method is called when the control is first initialized, and again when the Refresh() method is called to refresh the
        /// state of the control when needed.
        /// </summary>
        /// <param name="e">The ArtOfTest Element representing the found div</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Clear the input collection if Assign element is called, meaning the there is a refresh of the control and we need
                // to obtain the most recent amount of file inputs within the RadAsyncUpload control.
                this.inputs = null;
                this.lists = null;
                this.selectButtons = null;
                this.removeButtons = null;
                this.removeButtonSpan = null;
                // Parent<HtmlForm>() assumes the control sits inside a form.
                this.progressArea = Parent<HtmlForm>().Find.ByAttributes<HtmlDiv>("class=~RadUploadProgressArea");
                // This finds an input with an exact class match, unlike the partial "=~" matches
                // used elsewhere.
                this.selectButton = FindInputByClass("ruButton ruBrowse");
            }
        }
        #endregion

        #region Dynamic Controls
        /// <summary>
        /// Class that allows you to Assert RadAsyncUpload custom properties
        /// </summary>
        /// <returns>An instance of the RadControlAssert class.</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Initializes the Relationship Canvas Locator to find the &lt;div&gt; element representing the control.
        /// </summary>
        /// <returns> Locator expression is a HtmlFindExpression and is built to look for a &lt;div&gt; element that has a class of RadAsyncUpload_RadUpload.</returns>
        private HtmlFindExpression InitializeLocator()
        {
            HtmlFindExpression exp = new HtmlFindExpression(
                "class=~RadAsyncUpload RadUpload",
                "TagName=div");
            return exp;
        }


        /// <summary>
        /// Finds an Input element with its class attribute equal to the passed class argument
        /// </summary>
        /// <param name="cssClass">The Css class of the input</param>
        /// <returns>An HtmlInputButton</returns>
        private HtmlInputButton FindInputByClass(string cssClass)
        {
            // "class=" is an exact match, so an element carrying any extra class is not found and
            // null is returned.
            return base.Find.ByAttributes<HtmlInputButton>("class=" + cssClass);
        }
        #endregion
    }
}
