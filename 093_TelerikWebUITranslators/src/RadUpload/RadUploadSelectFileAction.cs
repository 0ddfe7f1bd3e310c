using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Core;

using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadUpload
{
    /// <summary>
    /// Represents an automation action for a RadUpload Select files
    /// Ussually an input type file.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadUploadSelectFileAction")]
    public class RadUploadSelectFileAction : RadControlAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadUploadSelectFileAction"/> class.
        /// </summary>
        /// <param name="fileInput">The file input element.</param>
        public RadUploadSelectFileAction(Element fileInput)
            : base(fileInput)
        {
            // The target is registered as HtmlInputFile, so generated code wraps the element as a
            // file input.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(HtmlInputFile));
        }

        /// <summary>
        /// Parameterless constructor used when the action is deserialized.
        /// </summary>
        public RadUploadSelectFileAction() { }

        /// <summary>
        /// Gets the description.
        /// </summary>
        protected override string Description
        {
            get { return string.Format("input file select"); }
        }

        #region IRuleAction Members
        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="browser">The executing browser.</param>
        public override void Execute(Browser browser)
        {
            HtmlInputFile inputFile = this.ControlElement.As<HtmlInputFile>();
            RadUploadHtmlControl uploadHtmlControl = inputFile.Parent<RadUploadHtmlControl>();
            // Browsers are driven differently, so the select button is fetched from the parent
            // upload control.
            HtmlInputButton selectButton = uploadHtmlControl.SelectButton;

            BrowserType type = browser.BrowserType;
            switch(type)
            {
                // In Firefox the upload's select button gets a real mouse hover and click.
                case BrowserType.FireFox:
                        selectButton.MouseHover();
                        selectButton.MouseClick();
                    break;

                // In Internet Explorer the file input itself is clicked. Other browser types do
                // nothing here.
                case BrowserType.InternetExplorer:
                    inputFile.Click();
                    break;
            }
        }
        #endregion

        #region IDataDrive Members

        /// <summary>
        /// Converts to c#\VB.NET code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // Generated code calls Click on the file input.
            this.InvokeMethod(ControlName, typeof(HtmlInputFile), true, "Click");
        }
        #endregion
    }
}
