/*
 * Records and replays a click on one of a RadUpload's buttons. Which button is held as an
 * UploadButtonClickActionType value. The value is set by the two-argument constructor or through
 * the data-driven ActionType property, which also raises a change notification. Execute casts the
 * target to RadUpload and calls the method matching the value. ToCode emits a call named after the
 * value.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Upload
{
    using System;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Controls.Xaml;

    [DataContract(Name = "RadUploadButtonClickAction")]
    [Serializable]
    public class UploadButtonClickAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Holds which button was clicked. It is read by Description, Execute and ToCode through
        /// ActionType.
        /// </summary>
        private UploadButtonClickActionType actionType;

        public UploadButtonClickAction()
        {
        }

        /// <summary>
        /// Ties the action to the radupload tag, the RadUpload control type and the recorded target
        /// element.
        /// </summary>
        public UploadButtonClickAction(FrameworkElement target, UploadButtonClickActionType actionType)
            : base(xamlTag.radupload.ToString(), typeof(RadUpload), target)
        {
            this.actionType = actionType;
        }

        #region Properties in Row Execute

        [DataMember(Name = "ActionType")]
        [Category("Execution")]
        [Description("The upload button click action type.")]
        [DataDriven]
        public UploadButtonClickActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                // Raises the change under the name "ActionType", the same name used as the
                // DataMember name.
                OnPropertyChanged("ActionType");
            }
        }
        #endregion


        protected override string Description
        {
            get
            {
                // Builds the step's text from the enum name, so Pause gives "'Pause' action.".
                return string.Format("'{0}' action.", ActionType.ToString());
            }
        }

        public override void Execute(IApplication appHost)
        {
            RadUpload upload = ControlElement.CastAs<RadUpload>();
            // Each enum case calls the RadUpload method of the same name. A value outside the five
            // cases makes no call.
            switch (ActionType)
            {
                case UploadButtonClickActionType.Browse:
                    upload.Browse();
                    break;

                case UploadButtonClickActionType.Upload:
                    upload.Upload();
                    break;

                case UploadButtonClickActionType.Cancel:
                    upload.Cancel();
                    break;

                case UploadButtonClickActionType.Pause:
                    upload.Pause();
                    break;

                case UploadButtonClickActionType.Resume:
                    upload.Resume();
                    break;
            }
        }
        public override void ToCode()
        {
            // Passes the enum member's name as the method to invoke. This works because each
            // member shares its name with the RadUpload method that Execute calls for it, for
            // example Resume calls Resume.
            ToCodeTargetInvokeMethod(ActionType.ToString());
        }
    }
}
