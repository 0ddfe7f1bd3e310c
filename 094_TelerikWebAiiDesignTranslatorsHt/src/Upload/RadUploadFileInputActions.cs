using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.CodeDom;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Execution;
using Microsoft.CSharp;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Action verification of RadUpload
    /// </summary>
    [DataContract(Name="RadUploadFileInputActions",
        Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    [Serializable]
    public class RadUploadFileInputActions : RadControlAction
    {
        /// <summary>
        /// isChecked matters only for Check steps; the two-argument constructor leaves it at its
        /// default of false.
        /// </summary>
        private FileInputActionType typeOfAction;
        private bool isChecked;

        /// <summary>
        ///  It is the checker for CheckBox that indicates whether the CheckBox is checked or not
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("Checked");
            }
        }

        /// <summary>
        /// Gets or sets the ActionType
        /// </summary>
        [PrimaryProperty]
        [DataMember]
        [Category("Behavior")]
        [Description("Gets or sets the ActionType")]
        public FileInputActionType ActionType
        {
            get { return typeOfAction; }
            set
            {
                typeOfAction = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Targets the specific RadUpload and type of action
        /// </summary>
        /// <param name="targetElement">Reference to RadUpload element</param>
        /// <param name="action">Action type</param>
        public RadUploadFileInputActions(Element targetElement, FileInputActionType action) : base(targetElement)
        {
            typeOfAction = action;
        }

        /// <summary>
        /// Used for Check steps; value is the checked state carried by the recorded ItemChecked
        /// command.
        /// </summary>
        public RadUploadFileInputActions(Element targetElement, FileInputActionType action, bool value) : base(targetElement)
        {
            typeOfAction = action;
            isChecked = value;
        }

        /// <summary>
        /// Default constructor needed for serialization.
        /// </summary>
        public RadUploadFileInputActions()
        {
        }

        /// <summary>
        /// Returns the FileInputActionType.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (typeOfAction == FileInputActionType.Check)
                {
                    // Check steps show Check or UnCheck from the recorded state; every other type
                    // shows its enum name, such as "input file ->Add".
                    return string.Format("input file ->{0}", isChecked ? "Check" : "UnCheck");
                }
                return string.Format("input file ->{0}", typeOfAction);
            }
        }

        /// <summary>
        /// Executes the appropriate action on the element.
        /// </summary>
        /// <param name="browser">The browser this action will execute on.</param>
        public override void Execute(Browser browser)
        {
            // Dispatch is on the target element's input type, not on ActionType: a checkbox or
            // button is clicked once, and any other input type does nothing. A click toggles a
            // checkbox, so Checked does not decide the resulting state.
            switch (ControlElement.InputElementType) 
            {
                case InputElementType.CheckBox:
                   var checkbox = ControlElement.As<HtmlInputCheckBox>();
                   checkbox.Click();
                   break;
                case InputElementType.Button:
                   var button = ControlElement.As<HtmlInputButton>();
                   button.Click();
                  break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName,
                typeof(RadUpload),
                true,
                "Click");
        }
    }
}
