/*
 * Records a click on the Cancel or Remove button in one file row of an async upload control, so
 * the step can be replayed in a browser and turned into test code. The translator creates it with
 * the row's index and the button's value. Execute fetches the control element that the base class
 * stores in Targets and calls ButtonClick with the index. ToCode emits a call to the same method.
 * The button value appears in the step description.
 */
#region

using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using HtmlControl = Telerik.WebAii.Design.Translators.Html.Common.RadControlAction;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    /// <summary>
    /// Action that clicks the button of a file input in an async upload control.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AsyncUploadButtonClickAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    public class AsyncUploadButtonClickAction : HtmlControl
    {
        #region Fields

        private int fileIndex;
        private ButtonValue buttonValue;

        #endregion

        #region Ctor

        /// <summary>
        /// The base constructor stores the element under the key derived from this type's
        /// namespace, "RadAsyncUpload" here. The last line then maps that key to the RadAsyncUpload
        /// control type.
        /// </summary>
        public AsyncUploadButtonClickAction(Element upload, int index, ButtonValue value)
            : base(upload)
        {
            this.fileIndex = index;
            this.buttonValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAsyncUpload));
        }

        /// <summary>
        /// Leaves the index at 0 and the button value at the enum's zero value. ControlName is then
        /// derived from the type on first use.
        /// </summary>
        public AsyncUploadButtonClickAction()
        {
        }

        #endregion

        #region Properties

        [DataDriven]
        [Category("Behavior"), Description("The index of the file input.")]
        [PrimaryProperty]
        [DataMember(Name = "FileIndex")]
        public int FileIndex
        {
            get
            {
                return this.fileIndex;
            }
            set
            {
                this.fileIndex = value;
                OnPropertyChanged("FileIndex");
            }
        }

        [Category("Behavior")]
        [PrimaryProperty]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue("Remove")]
        [DataMember(Name = "ButtonValue")]
        [Description("The value of the button.")]
        public ButtonValue ButtonValue
        {
            get
            {
                return this.buttonValue;
            }
            set
            {
                this.buttonValue = value;
                OnPropertyChanged("ButtonValue");
            }
        }

        #endregion
        protected override string Description
        {
            // Example: ButtonValue Remove and index 2 give "button 'Remove' of file 2 click".
            // FriendlyDescription in the base class puts the control name and id in front of it.
            get { return string.Format("button '{0}' of file {1} click", ButtonValue, fileIndex); }
        }

        /// <summary>
        /// Execute this action.
        /// </summary>
        /// <param name="browser">Current browser</param>
        public override void Execute(Browser browser)
        {
            RadAsyncUpload rAsyncUpload = ControlElement.As<RadAsyncUpload>();
            // Only the index is passed, so the row position alone picks the button at replay.
            rAsyncUpload.ButtonClick(FileIndex);
        }

        public override void ToCode()
        {
            // The base call adds the step description as a code comment first, so it sits above
            // the generated ButtonClick call.
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(RadAsyncUpload), true, "ButtonClick", this.FileIndex);
        }
    }
}
