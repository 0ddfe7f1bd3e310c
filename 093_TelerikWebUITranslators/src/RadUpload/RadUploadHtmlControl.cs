/*
 * Wraps a RadUpload element for tests. It finds the control through a div locator and reads
 * settings from the client-side object through $find. After AssignElement it holds the browse,
 * add, delete, remove and clear buttons and the row check box, so the click helpers work only once
 * an element is assigned. Extension lists come from the client as one comma-joined string.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadUpload
{
    public class RadUploadHtmlControl : HtmlContainerControl
    {
        private FindParam locator;
        private HtmlInputButton selectButton;
        private HtmlInputButton addButton;
        private HtmlInputButton deleteButton;
        private HtmlInputButton removeButton;
        private HtmlInputButton clearButton;
        private HtmlInputCheckBox inputFileCheckBox;

        public RadUploadHtmlControl()
        {
            // The parameterless constructor builds the div locator used to find the control.
            InitializeLocator();
        }

        public RadUploadHtmlControl(Element element)
            : base(element)
        {
        }

        public override FindParam Locator
        {
            get { return locator; }
        }

        public override string ClientSideLocator
        {
            // For an ID of "Upload1" this gives $find('Upload1'), which looks up the client object
            // by its ID.
            get { return string.Format("$find('{0}')", ID); }
        }

        public int InitialFileInputsCount
        {
            get { return CallMethod<int>("get_initialFileInputsCount()"); }
        }

        public int MaxFileCount
        {
            get
            {
                return CallMethod<int>("get_maxFileCount()");
            }
            set
            {
                CallMethod<int>(string.Format("set_maxFileCount(\"{0}\")", value));

            }
        }

        public IList<string> FileExtensions
        {
            get
            {
                // The client array's toString joins the items with commas, for example "jpg,png".
                // An empty or null result gives an empty list.
                string extensionString = CallMethod<string>("get_allowedFileExtensions().toString()");
                if (string.IsNullOrEmpty(extensionString))
                {
                    return new List<string>();
                }

                // Parts are not trimmed, so "jpg, png" yields "jpg" and " png".
                string[] extensions = extensionString.Split(new char[] { ',' });
                return extensions.ToList<string>();

            }
        }

        public string FileExtensionsString
        {
            get
            {
                string result = string.Empty;
                // Each extension gets "; " after it, including the last one. So ["jpg","png"]
                // becomes "jpg; png; ", and no extensions give an empty string.
                for (int i = 0, count = FileExtensions.Count; i < count; i++)
                {
                    result += FileExtensions[i].ToString() + "; ";
                }
                return result;
            }
        }

        public IList<HtmlInputFile> InputFiles
        {
            // Returns a fresh list of every file input found through this control's Find on each
            // read.
            get { return new List<HtmlInputFile>(Find.AllControls<HtmlInputFile>()); }
        }

        public HtmlInputButton SelectButton { get { return selectButton; } }
        public HtmlInputButton AddButton { get { return addButton; } }
        public HtmlInputButton DeleteButton { get { return deleteButton; } }
        public HtmlInputButton RemoveButton { get { return removeButton; } }
        public HtmlInputCheckBox InputFileCheckBox { get { return inputFileCheckBox; } }
        public HtmlInputButton ClearButton { get { return clearButton; } }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // ValidateControl runs before the buttons are looked up in the assigned element.
            ValidateControl();

            // Each lookup needs the class attribute to equal the whole two-class string, with the
            // classes in this order.
            selectButton = FindInputByClass("ruButton ruBrowse");
            addButton = FindInputByClass("ruButton ruAdd");
            deleteButton = FindInputByClass("ruButton ruDelete");
            removeButton = FindInputByClass("ruButton ruRemove");
            clearButton = FindInputByClass("ruButton ruClear");
            inputFileCheckBox = Find.ByAttributes<HtmlInputCheckBox>(string.Format("class={0}",
                "ruCheck"));
        }

        public void AddButtonClick()
        {
            AddButton.Click();
        }

        public void DeleteButtonClick()
        {
            DeleteButton.Click();
        }

        public void ClearButtonClick()
        {
            ClearButton.Click();
        }

        public void RemoveButtonClick()
        {
            RemoveButton.Click();
        }

        public void CheckBoxCheck()
        {
            // Toggles the box by passing the opposite of its current Checked value.
            InputFileCheckBox.Check(!InputFileCheckBox.Checked, true);
        }

        private HtmlInputButton FindInputByClass(string cssClass)
        {
            return Find.ByAttributes<HtmlInputButton>(string.Format("class={0}", cssClass));
        }

        private void InitializeLocator()
        {
            // The =~ operator matches a div whose class attribute contains "radupload RadUpload".
            locator = new FindParam(new string[] { string.Format("class=~{0}", "radupload RadUpload") });
            locator.TagName = "div";
        }
    }
}
