/*
 * Performs one upload-control action, chosen by ActionType, either directly on the page or as
 * generated code. Execute casts the element to RadUploadHtmlControl and calls the method that
 * matches typeOfAction. ToCode emits a call to the method of the same name through InvokeMethod,
 * so the two switches must be kept in step when an action type is added or renamed. The
 * constructor that is used decides the input type registered under ControlName: a button for plain
 * actions, or a checkbox when a checked state is supplied.
 */
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadUpload
{
    using System;
    using System.Globalization;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using Telerik.Web.UI.Translators.Common;

    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX <b>RadUpload</b> 
    /// HtmlControl to be used for executing the specified Action.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="RadUploadFileInputActions")]
    public class RadUploadFileInputActions
    : RadControlAction
    {
        private FileInputActionType typeOfAction;
        /// <summary>
        /// Read only by Description, which shows "Check" or "UnCheck" for the Check action. Execute
        /// and ToCode call CheckBoxCheck without consulting it.
        /// </summary>
        private bool isChecked;
        #region Public

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="upload">The selected RadUpload</param>
        /// <param name="action">the action will be performed</param>
        public RadUploadFileInputActions(Element upload, FileInputActionType action)
            : base(upload)
        {
            typeOfAction = action;
            // Button actions register HtmlInputButton as the custom type for ControlName.
            base.TargetsCustomControlTypes.Add(ControlName,
              typeof(HtmlInputButton));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="upload">The selected RadUpload</param>
        /// <param name="action">the action will be performed</param>
        /// <param name="value">The checked state.</param>
        public RadUploadFileInputActions(Element upload, FileInputActionType action,
          bool value)
          : base(upload)
        {
            typeOfAction = action;
            isChecked = value;
            // This overload registers HtmlInputCheckBox instead, and it is the only constructor
            // that stores a checked state.
            base.TargetsCustomControlTypes.Add(ControlName,
              typeof(HtmlInputCheckBox));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        // Empty constructor is needed for serialization; do not delete.
        public RadUploadFileInputActions()
        {
        }

        /// <summary>
        /// Gets or sets checked, only for checkbox.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Runtime.Serialization.DataMember]
        public bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                isChecked = value;
                OnPropertyChanged("Checked");
            }
        }

        /// <summary>
        /// Gets or sets the ActionType
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Gets or sets the ActionType")]
        public FileInputActionType ActionType
        {
            get
            {
                return typeOfAction;
            }
            set
            {
                // Changing the action changes which branch Execute and ToCode take, and what
                // Description shows.
                typeOfAction = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // For Check with isChecked false, this gives "input file ->UnCheck". No space
                // follows the arrow.
                if (typeOfAction == FileInputActionType.Check)
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}{1}", "input file ->",
                      (isChecked ? "Check" : "UnCheck"));
                }
                // Any other action appends its enum name, for example "input file ->Add".
                return string.Format(CultureInfo.CurrentCulture, "{0}{1}", "input file ->", 
                  this.typeOfAction);
            }
        }

        /// <summary>
        /// Execute action.
        /// </summary>
        /// <param name="browser">The target browser.</param>
        public override void Execute(Browser browser)
        {
            RadUploadHtmlControl element = ControlElement.As<RadUploadHtmlControl>();
            HtmlInputCheckBox checkBox = element.InputFileCheckBox;
            // Each listed action maps to exactly one control method. An unlisted value performs
            // nothing.
            switch (this.typeOfAction)
            {
                case FileInputActionType.Add:
                    element.AddButtonClick();
                    break;
                case FileInputActionType.Delete:
                    element.DeleteButtonClick();
                    break;
                case FileInputActionType.Remove:
                    element.RemoveButtonClick();
                    break;
                case FileInputActionType.Check:
                    element.CheckBoxCheck();
                    break;
                case FileInputActionType.Clear:
                    element.ClearButtonClick();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // This mirrors Execute by method-name strings, so renaming a method on
            // RadUploadHtmlControl requires updating the matching string here.
            switch (this.typeOfAction)
            {
                case FileInputActionType.Add:
                    this.InvokeMethod(ControlName, typeof(RadUploadHtmlControl), true,
                      "AddButtonClick");
                    break;
                case FileInputActionType.Delete:
                    this.InvokeMethod(ControlName, typeof(RadUploadHtmlControl), true,
                      "DeleteButtonClick");
                    break;
                case FileInputActionType.Remove:
                    this.InvokeMethod(ControlName, typeof(RadUploadHtmlControl), true,
                      "RemoveButtonClick");
                    break;
                case FileInputActionType.Check:
                    this.InvokeMethod(ControlName, typeof(RadUploadHtmlControl), true,
                      "CheckBoxCheck");
                    break;
                case FileInputActionType.Clear:
                    this.InvokeMethod(ControlName, typeof(RadUploadHtmlControl), true,
                      "ClearButtonClick");
                    break;
                // An unlisted action emits nothing beyond what base.ToCode produced.
                default:
                    break;
            }
        }
        #endregion
    }
}
