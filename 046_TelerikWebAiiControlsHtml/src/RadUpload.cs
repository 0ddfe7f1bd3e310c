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
    public class RadUpload : HtmlContainerControl
    {
        #region Private members
        /// <summary>
        /// Lookup variable to find to the &lt;div&gt; element that represents the RadUpload.
        /// </summary>
        private HtmlFindExpression expressionList;
        
        /// <summary>
        /// Represents the Select Button element of the RadUpload control.
        /// </summary>
        private HtmlInputButton selectButton;

        /// <summary>
        /// Represents the Add Button element of the RadUpload control.
        /// </summary>
        private HtmlInputButton addButton;

        /// <summary>
        /// Represents the Delete Button element of the RadUpload control.
        /// </summary>
        private HtmlInputButton deleteButton;

        /// <summary>
        /// Represents the Remove Button element of the RadUpload control.
        /// </summary>
        private HtmlInputButton removeButton;

        /// <summary>
        /// Represents the Clear Button element of the RadUpload control.
        /// </summary>
        private HtmlInputButton clearButton;

        /// <summary>
        /// Represents the Input File Check Box element of the RadUpload control, determines whether the file input element will be visible or not.
        /// </summary>
        private HtmlInputCheckBox inputFileCheckBox;

        /// <summary>
        /// Represents the collection of the input files of the RadUpload control.
        /// </summary>
        private IList<HtmlInputFile> inputs;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Telerik.WebAii.Controls.Html.RadUpload" /> class.
        /// </summary>
        public RadUpload()
        {
            // Only this constructor sets the locator. Subclasses can change it by overriding
            // InitializeLocator, which runs during construction.
            expressionList = InitializeLocator();
        }

        /// <summary>
        /// Create a RadUpload wrapper around an existing, already found, Element.
        /// </summary>
        /// <param name="element">The found element</param>
        public RadUpload(Element element) : base(element)
        {}

        #region Public properties
        /// <summary>
        /// The expression that will be used to find this RadUpload.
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
            get { return string.Format("$find('{0}')", this.ID); }
        }

        /// <summary>
        /// Gets the count of the initally rendered file inputs in the HTML code. This count does not include the dynamically added file inputs.
        /// </summary>
        public int InitialFileInputCount
        {
            get
            {
                return this.CallMethod<int>("get_initialFileInputsCount()");
            }
        }

        /// <summary>
        /// Gets or sets the maximum count of files that can be uploaded trough the RadUpload.
        /// </summary>
        public int MaxFileCount
        {
            get
            {
                return this.CallMethod<int>("get_maxFileCount()");
            }
            set
            {
                // The value is passed to the client as a quoted string, for example
                // set_maxFileCount('5').
                this.CallMethod<string>(String.Format("set_maxFileCount('{0}')", value));
            }
        }

        /// <summary>
        /// Gets the list of allowed file extensions to upload.
        /// </summary>
        public IList<string> FileExtensions
        {
            get
            {
                // Null or empty yields an empty list. Otherwise the comma-separated string is
                // split into entries.
                string extensions = this.CallMethod<string>("get_allowedFileExtensions().toString()");
                if (String.IsNullOrEmpty(extensions))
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
                // FileExtensions calls the client on every access, so the loop costs one round
                // trip per extension. The result ends with a trailing "; ".
                int extensionsCount = FileExtensions.Count;

                for (int i = 0; i < extensionsCount; i++)
                {
                    extensions += FileExtensions[i].ToString() + "; ";
                }

                return extensions;
            }
        }

        /// <summary>
        /// Returns the collection if HtmlInputFiles in the RadAsyncUpload.
        /// </summary>
        public IList<HtmlInputFile> InputFiles
        {
            get
            {
                if (this.inputs == null)
                {
                    // The collection is cached until AssignElement clears it.
                    inputs = new List<HtmlInputFile>(this.Find.AllControls<HtmlInputFile>());
                }
                return this.inputs;
            }
        }

        /// <summary>
        /// HtmlInputButton that represents the select button of the RadUpload control.
        /// </summary>
        public HtmlInputButton SelectButton
        {
            get { return selectButton; }
        }

        /// <summary>
        /// HtmlInputButton that represents the add button of the RadUpload control.
        /// </summary>
        public HtmlInputButton AddButton
        {
            get { return addButton; }
        }

        /// <summary>
        /// HtmlInputButton that represents the delete button of the RadUpload control.
        /// </summary>
        public HtmlInputButton DeleteButton
        {
            get { return deleteButton; }
        }

        /// <summary>
        /// HtmlInputButton that represents the remove button of the RadUpload control.
        /// </summary>
        public HtmlInputButton RemoveButton
        {
            get { return removeButton; }
        }

        /// <summary>
        /// HtmlInputCheckBox that represents the input file checkbox of the RadUpload control.
        /// </summary>
        public HtmlInputCheckBox InputFileCheckBox
        {
            get { return inputFileCheckBox; }
        }

        /// <summary>
        /// HtmlInputButton that represents the clear button of the RadUpload control.
        /// </summary>
        public HtmlInputButton ClearButton
        {
            get { return clearButton; }
        }

        /// <summary>
        /// find the elements of this control and set them as sub-elements of this control.
        /// this method is called when the control is first initialized, and again when the Refresh() method is called to refresh the
        /// state of the control when needed.
        /// </summary>
        /// <param name="e">The ArtOfTest Element representing the found ASP button</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // Clear the input collection if Assign element is called, meaning the there is a refresh of the control and we need
                // to obtain the most recent amount of file inputs within the RadUpload control.
                this.inputs = null;
                // Each of these buttons is null when the rendered control lacks that button, and
                // the click methods below then throw.
                this.selectButton = FindInputByClass("ruButton ruBrowse");
                this.addButton = FindInputByClass("ruButton ruAdd");
                this.deleteButton = FindInputByClass("ruButton ruDelete");
                this.removeButton = FindInputByClass("ruButton ruRemove");
                this.clearButton = FindInputByClass("ruButton ruClear");
                // The checkbox needs an exact "ruCheck" class to be found.
                this.inputFileCheckBox = this.Find.ByAttributes<HtmlInputCheckBox>("class=ruCheck");
            }
        }
        #endregion

        #region Dynamic Controls
        /// <summary>
        /// Class that allows you to Assert RadUpload custom properties
        /// </summary>
        /// <returns>An instance of the RadControlAssert class.</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Simulates the browser's file browser dialog to select a file to upload.
        /// Make sure you have added a WebAii LocalDialogHandler or any other compatible LocalDialogHandler to ensure the open file
        /// dialog shows up.
        /// The Select button is filtered by index since the user can add more than one file. This way every select button will "open"
        /// a different file browser dialog.
        /// In Internet Explorer and Firefox there is no need of filtering since the select button is shown only when the file input
        /// you are going to use is visible, otherwise the select button will always be the same.
        /// </summary>
        /// <param name="index">The index of the item in the collection of the selected buttons.</param>
        public void FileSelect(int index)
        {
            HtmlInputButton select = this.SelectButton;
            // In Chrome the file input at the given index is clicked directly. All other browsers
            // click the single select button, and index is ignored.
            if (this.OwnerBrowser.BrowserType == BrowserType.Chrome)
            {
                InputFiles[index].Click();
            }
            else
            {
                select.MouseHover();
                select.MouseClick();
            }
        }

        /// <summary>
        /// Simulates setting the file path manually, that enables you to add files to the RadUpload without clicking the select button and select the files from a file dialog.
        /// Works only in Chrome now.
        /// </summary>
        /// <param name="fileIndex">The index of the file you are going to set path in.</param>
        /// <param name="text">The file path.</param>
        public void SetText(int fileIndex, string text)
        {
            // This collects every text input in the control, so fileIndex counts all HtmlInputText
            // elements inside it, in DOM order.
            IList<HtmlInputText> inputs = new List<HtmlInputText>(this.Find.AllControls<HtmlInputText>());
            inputs[fileIndex].Text = text;
        }

        /// <summary>
        /// Simulates clicking on the add button.
        /// Adds new items in the input list to be selected.
        /// </summary>
        public void AddButtonClick()
        {
            this.AddButton.Click();
        }

        /// <summary>
        /// Simulates clicking on the delete button.
        /// Deletes the currently selected items from the input list.
        /// </summary>
        public void DeleteButtonClick()
        {
            this.DeleteButton.Click();
        }

        /// <summary>
        /// Simulates clicking on the clear button.
        /// Clears the input list.
        /// </summary>
        public void ClearButtonClick()
        {
            this.ClearButton.Click();
        }

        /// <summary>
        /// Simulates clicking on the remove button.
        /// Removes a file upload.
        /// </summary>
        public void RemoveButtonClick()
        {
            this.RemoveButton.Click();
        }

        /// <summary>
        /// Simulates clicking on the file input check box.
        /// If the check box was set to false, invoking this method will set it to true, which will make the file visible
        /// and vice versa.
        /// </summary>
        public void CheckBoxCheck()
        {
            // Passing the negated current state turns this into a toggle. For example, checked
            // becomes unchecked.
            InputFileCheckBox.Check(!InputFileCheckBox.Checked);
        }

        /// <summary>
        /// Initializes the Locator to find the &lt;div&gt; element representing the control.
        /// </summary>
        protected virtual HtmlFindExpression InitializeLocator()
        {
            // Matches a div whose class contains "RadUpload RadUpload". Subclasses may override
            // this to change the match.
            HtmlFindExpression exp = new HtmlFindExpression(
                "class=~RadUpload RadUpload",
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
            // This is an exact class match. It returns null when no element has exactly this
            // class.
            return base.Find.ByAttributes<HtmlInputButton>("class=" + cssClass);
        }
        #endregion
    }
}
