/*
 * Builds design-time verification steps and quick tasks for a RadImageEditor control. The two
 * verification descriptors read one live value from the control in ExtractData and store it under
 * a fixed key in the DescriptorValueStore. Verify later reads that value back and compares it as a
 * string against the expected value, using the inherited compare operator. Each quick task reads
 * one property from the control in Initialize, shows it in DisplayMessage and passes it to a
 * matching descriptor from GetTask. The captured field is set only in Initialize, so Initialize
 * has to run before the other two members or they see the field's default.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.Common;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
    #region ImageEditorVerification

    /// <summary>
    /// Verifies the editor's Url string against an expected url using the operator in CompareType.
    /// The Sentence template lays the step out as the words ImageEditor url, then the operator,
    /// then the expected url.
    /// </summary>
    [DataContract(Name = "ImageEditorUrlVerificationDescriptor")]
    [Serializable]
    [Sentence("ImageEditor url", "ImageEditor url {CompareType} {ImageEditorUrl}")]
    public class ImageEditorUrlVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Private fields

        /// <summary>
        /// Expected url, set by the value constructor or by the ImageEditorUrl setter. Description
        /// shows it, and OnSentenceLoad mirrors it into the sentence parameter.
        /// </summary>
        private string imageEditorUrl;

        #endregion;

        #region Public properties

        /// <summary>
        /// Marked as an extracted sentence parameter; OnSentenceLoad fills it from the live control
        /// while the parameter is still unset.
        /// </summary>
        [DataMember(Name = "ImageEditorUrl")]
        [DataDriven]
        [Category("Behavior")]
        [SentenceParam("ImageEditorUrl?", IsExtractedValue = true)]
        [System.ComponentModel.Description("The ImageEditor url to verify.")]
        public string ImageEditorUrl
        {
            get
            {
                return imageEditorUrl;
            }
            set
            {
                imageEditorUrl = value;
                // The notification fires on every assignment, even when the new value equals the
                // old one, because there is no equality check.
                OnPropertyChanged("ImageEditorUrl");
            }
        }

        /// <summary>
        /// Extraction steps show only the control and property name. Other step types add the
        /// operator and the url, each in single quotes. For example, a url of img.png gives
        /// RadImageEditor url 'OP' 'img.png'. with the operator's name in place of OP.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor url";
                }
                else
                {
                    // Adding the char '\'' to the operator's string builds a string, so the
                    // operator is quoted inside the {0} slot, just as {1} is quoted by the format
                    // text itself.
                    return string.Format("RadImageEditor url {0} '{1}'.", '\'' + CompareType.ToString() + '\'', ImageEditorUrl);
                }
            }
        }

        /// <summary>
        /// The failure text names only the control and the operator, not the compared values.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: url by operator '{1}' verification failed!", "RadImageEditor", CompareType);
            }
        }

        #endregion

        #region .ctor

        /// <summary>
        /// ImageEditorUrlQuickTask calls this with the url it read from the live control. The
        /// constructor also registers RadImageEditor as the custom control type for ControlName.
        /// </summary>
        public ImageEditorUrlVerificationDescriptor(Element imageEditor, string value)
            : base(imageEditor)
        {
            imageEditorUrl = value;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Registers the same control type but leaves the expected url null until the property is
        /// set.
        /// </summary>
        public ImageEditorUrlVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        #endregion

        #region Public methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ImageEditorUrlQuickTask() };
        }

        /// <summary>
        /// Stores the control's current Url under the key ImageEditorUrl, the same key Verify reads
        /// back from the store.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string value = ControlElement.As<RadImageEditor>().Url;
            dataStore.Add("ImageEditorUrl", value);
        }

        /// <summary>
        /// The expected url comes from BindData for ImageEditorUrl, and the actual url is the one
        /// ExtractData stored. The live value is passed first and the expected value second.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string imageEditorUrl = BindData<string>("ImageEditorUrl");
            string savedLiveImageEditorUrl = dataStore.GetValue<string>("ImageEditorUrl");
            return GenerateVerificationResult(savedLiveImageEditorUrl, imageEditorUrl);
        }

        /// <summary>
        /// Passes the control type, the control's property name Url and this descriptor's property
        /// name ImageEditorUrl.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(RadImageEditor), "Url", "ImageEditorUrl");
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            return;
        }

        #endregion

        #region IExtendedAPI - IAutomationDescriptor members

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Acts only when a live descriptor exists and the url parameter is not yet set, so a
        /// parameter that is already set is left alone. In that case it seeds both the operator and
        /// the url from the current state.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor && !context.Params["ImageEditorUrl"].IsSet)
            {
                context.Params["CompareType"].Value = CompareType;
                context.Params["ImageEditorUrl"].Value = ControlElement.As<RadImageEditor>().Url;
            }
        }

        #endregion
    }

    /// <summary>
    /// Same pattern as the url descriptor, but for an ImageEditorFlip value. The enum is turned
    /// into text only at comparison and display time.
    /// </summary>
    [DataContract(Name = "ImageEditorFlipModeVerificationDescriptor")]
    [Serializable]
    [Sentence("ImageEditor flipMode", "ImageEditor flipMode {CompareType} {ImageEditorFlipMode}")]
    public class ImageEditorFlipModeVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Private fields

        /// <summary>
        /// Expected flip mode; until assigned it holds the enum's default member.
        /// </summary>
        private ImageEditorFlip imageEditorFlipMode;

        #endregion

        #region Public properties

        [Category("Behavior")]
        [DataDriven]
        [SentenceParam("ImageEditorFlipMode?", IsExtractedValue = true)]
        [DataMember(Name = "ImageEditorFlipMode")]
        [System.ComponentModel.Description("The ImageEditor flipMode to verify.")]
        public ImageEditorFlip ImageEditorFlipMode
        {
            get
            {
                return imageEditorFlipMode;
            }
            set
            {
                imageEditorFlipMode = value;
                OnPropertyChanged("ImageEditorFlipMode");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor flipMode";
                }
                else
                {
                    // The flip mode is shown by its enum member name, with the operator quoted the
                    // same way as in the url descriptor.
                    return string.Format("RadImageEditor flipMode {0} '{1}'.", '\'' + CompareType.ToString() + '\'', ImageEditorFlipMode.ToString());
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: flipMode by operator '{1}' verification failed!", "RadImageEditor", CompareType);
            }
        }

        #endregion

        #region .ctor

        /// <summary>
        /// ImageEditorFlipModeVerificationDescriptor is built here with a given flip mode, and
        /// RadImageEditor is registered for ControlName.
        /// </summary>
        public ImageEditorFlipModeVerificationDescriptor(Element imageEditor, ImageEditorFlip value)
            : base(imageEditor)
        {
            imageEditorFlipMode = value;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        public ImageEditorFlipModeVerificationDescriptor()
        {

        }

        #endregion

        #region Public methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ImageEditorFlipModeQuickTask() };
        }

        /// <summary>
        /// The value stored under ImageEditorFlipMode is the ImageEditorFlip enum itself, not its
        /// name; Verify reads it back with the same type.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            dataStore.Add("ImageEditorFlipMode", imageEditor.FlipMode);
        }

        /// <summary>
        /// The expected value is taken straight from ImageEditorFlipMode. Both values are converted
        /// to their member names before going to the string comparison, so two equal members always
        /// produce equal strings.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            ImageEditorFlip value = dataStore.GetValue<ImageEditorFlip>("ImageEditorFlipMode");
            ImageEditorFlip param = ImageEditorFlipMode;
            return GenerateVerificationResult(value.ToString(), param.ToString());
        }

        public override void ToCode()
        {
            ToCode(typeof(RadImageEditor), "FlipMode", "ImageEditorFlipMode");
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            return;
        }

        #endregion

        #region IExtendedAPI - IAutomationDescriptor members

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Seeds the operator and the enum value from the live control only while the flip-mode
            // parameter is unset, as in the url descriptor.
            if (context.HasLiveDescriptor && !context.Params["ImageEditorFlipMode"].IsSet)
            {
                context.Params["CompareType"].Value = CompareType;
                context.Params["ImageEditorFlipMode"].Value = ControlElement.As<RadImageEditor>().FlipMode;
            }
        }

        #endregion
    }

    #endregion;

    #region ImageEditorIsOrIsNot

    /// <summary>
    /// Captures whether redo is available when initialized and offers a verification step that
    /// expects that same state.
    /// </summary>
    public class ImageEditorIsRedoAvailableQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Private fields

        private bool isRedoAvailable;

        #endregion;

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // true gives Redo is available. and false gives Redo is not available.
                return string.Format("Redo {0} available.", isRedoAvailable ? "is" : "is not");
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Runs the base initialization, then reads the editor through ControlElement. It returns
        /// true in every case.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            isRedoAvailable = imageEditor.IsRedoAvailable;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured flag goes to the descriptor unchanged, so the step expects the state
            // seen at Initialize time.
            return new ImageEditorIsRedoAvailableVerificationDescriptor(ControlElement, isRedoAvailable);
        }

        #endregion
    }

    /// <summary>
    /// Mirror of the redo task for undo; only the property read and the descriptor built differ.
    /// </summary>
    public class ImageEditorIsUndoAvailableQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Private fields

        private bool isUndoAvailable;

        #endregion;

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // true gives Undo is available. and false gives Undo is not available.
                return string.Format("Undo {0} available.", isUndoAvailable ? "is" : "is not");
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            isUndoAvailable = imageEditor.IsUndoAvailable;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorIsUndoAvailableVerificationDescriptor(ControlElement, isUndoAvailable);
        }

        #endregion
    }

    /// <summary>
    /// Captures the control's Visible flag and offers a step that expects the same visibility.
    /// </summary>
    public class ImageEditorVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Private fields

        private bool isVisible;

        #endregion;

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // The wording refers to the control in general; true gives control is visible.
                return string.Format("control {0} visible.", isVisible ? "is" : "is not");
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            isVisible = imageEditor.Visible;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorVisibleVerificationDescriptor(ControlElement, isVisible);
        }

        #endregion
    }

    #endregion

    #region ImageEditorQuickTask

    /// <summary>
    /// Captures the zoom level as an int and offers a step expecting that exact level.
    /// </summary>
    public class ImageEditorZoomLevelQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int zoomLevelValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // A zoom level of 150 reads RadImageEditor image zoomLevel is '150' percent.
                return string.Format("RadImageEditor image zoomLevel is '{0}' percent.", zoomLevelValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            zoomLevelValue = imageEditor.ZoomLevel;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorZoomLevelDescriptor(ControlElement, zoomLevelValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures the image rotation angle and builds ImageEditorRotationAngleDescriptor with it.
    /// </summary>
    public class ImageEditorRotationAngleQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int rotationAngleValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // An angle of 90 reads RadImageEditor image rotationAngle is '90' degrees.
                return string.Format("RadImageEditor image rotationAngle is '{0}' degrees.", rotationAngleValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            rotationAngleValue = imageEditor.RotationAngle;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorRotationAngleDescriptor(ControlElement, rotationAngleValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures the image opacity as an int and offers a step expecting that value.
    /// </summary>
    public class ImageEditorOpacityQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int opacityValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadImageEditor image opacity is '{0}' percent.", opacityValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            opacityValue = imageEditor.Opacity;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorOpacityDescriptor(ControlElement, opacityValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures the control's Left position; the message calls it the control left, measured in
    /// pixels.
    /// </summary>
    public class ImageEditorLeftQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int leftValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadImageEditor control left is '{0}' pixels.", leftValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            leftValue = imageEditor.Left;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorLeftDescriptor(ControlElement, leftValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures the control's Top position, reported in pixels like Left.
    /// </summary>
    public class ImageEditorTopQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int topValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadImageEditor control top is '{0}' pixels.", topValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            topValue = imageEditor.Top;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorTopDescriptor(ControlElement, topValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures ImageWidth, which the message labels as the image width. This is distinct from the
    /// control width captured by ImageEditorWidthQuicktask.
    /// </summary>
    public class ImageEditorImageWidthQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int imageWidthValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // A width of 640 reads RadImageEditor image width is '640' pixels.
                return string.Format("RadImageEditor image width is '{0}' pixels.", imageWidthValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            imageWidthValue = imageEditor.ImageWidth;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorImageWidthDescriptor(ControlElement, imageWidthValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures ImageHeight, the image height, as opposed to the control Height used by
    /// ImageEditorHeightQuicktask.
    /// </summary>
    public class ImageEditorImageHeightQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int imageHeightValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadImageEditor image height is '{0}' pixels.", imageHeightValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            imageHeightValue = imageEditor.ImageHeight;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorImageHeightDescriptor(ControlElement, imageHeightValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures ServerUrl and builds ImageEditorServerUrlVerificationDescriptor with whatever was
    /// read, including null or an empty string.
    /// </summary>
    public class ImageEditorServerUrlQuickTask : RadControlQuickTask
    {
        #region Private fields

        private string imageEditorServerUrl;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // A null or empty ServerUrl gives there is no ServerUrl. Any other value is quoted
                // after a leading space.
                if (!string.IsNullOrEmpty(imageEditorServerUrl))
                {
                    return string.Format(" ServerUrl is '{0}'.", imageEditorServerUrl);
                }
                return "there is no ServerUrl.";
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            imageEditorServerUrl = imageEditor.ServerUrl;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorServerUrlVerificationDescriptor(ControlElement, imageEditorServerUrl);
        }

        #endregion
    }

    /// <summary>
    /// Captures ClientId and builds ImageEditorIdVerificationDescriptor with it.
    /// </summary>
    public class ImageEditorIDQuickTask : RadControlQuickTask
    {
        #region Private fields

        private string imageEditorId;

        #endregion;

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // A null or empty ClientId gives there is no ID.; for example, an id of ed1 gives
                // Client ID is 'ed1'.
                if (!string.IsNullOrEmpty(imageEditorId))
                {
                    return string.Format("Client ID is '{0}'.", imageEditorId);
                }
                return "there is no ID.";
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            imageEditorId = imageEditor.ClientId;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorIdVerificationDescriptor(ControlElement, imageEditorId);
        }

        #endregion
    }

    /// <summary>
    /// Captures the control Width, as opposed to the image width, and offers a step expecting that
    /// value in pixels.
    /// </summary>
    public class ImageEditorWidthQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int widthValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadImageEditor control width is '{0}' pixels.", widthValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            widthValue = imageEditor.Width;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorWidthDescriptor(ControlElement, widthValue);
        }

        #endregion
    }

    /// <summary>
    /// Captures the control Height, as opposed to the image height used by
    /// ImageEditorImageHeightQuicktask.
    /// </summary>
    public class ImageEditorHeightQuicktask : RadControlQuickTask
    {
        #region Private fields

        private int heightValue;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadImageEditor control height is '{0}' pixels.", heightValue);
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            heightValue = imageEditor.Height;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorHeightDescriptor(ControlElement, heightValue);
        }

        #endregion
    }

    /// <summary>
    /// Quick task that ImageEditorUrlVerificationDescriptor returns from GetQuickTasks. Its GetTask
    /// builds a new descriptor of that type preset with the live Url.
    /// </summary>
    public class ImageEditorUrlQuickTask : RadControlQuickTask
    {
        #region Private fields

        private string imageEditorUrl;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // A null or empty Url gives there is no Url.; otherwise the url is quoted after a
                // leading space.
                if (!string.IsNullOrEmpty(imageEditorUrl))
                {
                    return string.Format(" Url is '{0}'.", imageEditorUrl);
                }
                return "there is no Url.";
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            imageEditorUrl = imageEditor.Url;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ImageEditorUrlVerificationDescriptor(ControlElement, imageEditorUrl);
        }

        #endregion
    }
    
    /// <summary>
    /// Quick task returned by ImageEditorFlipModeVerificationDescriptor. Unlike the string-valued
    /// tasks it derives from RadControlIsOrIsNotQuickTask.
    /// </summary>
    public class ImageEditorFlipModeQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Private fields

        private ImageEditorFlip imageEditorFlipMode;

        #endregion

        #region Override Properties

        protected override string DisplayMessage
        {
            get
            {
                // Shows the member name without a closing period. For example, the default member
                // of ImageEditorFlip prints its own name in quotes.
                return string.Format("FlipMode type is '{0}'", imageEditorFlipMode.ToString());
            }
        }

        #endregion

        #region Override Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadImageEditor imageEditor = ControlElement.As<RadImageEditor>();
            imageEditorFlipMode = imageEditor.FlipMode;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Builds ImageEditorFlipModeIsOrIsNotVerificationDescriptor rather than the flip-mode
            // comparer descriptor above.
            return new ImageEditorFlipModeIsOrIsNotVerificationDescriptor(ControlElement, imageEditorFlipMode);
        }


        #endregion
    }

    #endregion
}
