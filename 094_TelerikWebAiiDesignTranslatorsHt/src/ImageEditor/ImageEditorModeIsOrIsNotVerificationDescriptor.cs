using System;
using System.ComponentModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
    /// <summary>
    /// Represents a descriptor for verifying the Mode  of a ImageEditor
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorModeIsOrIsNotVerificationDescriptor")]
    [Sentence("ImageEditor Mode", "ImageEditor Mode {IsOrIsNot} {ImageEditorMode}")]
    public class ImageEditorModeIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor,
         IExtendedParamEditorInfo
    {
        // Fields
        // ------------------------------------------
        private ImageEditorMode imageEditorMode;  
        
        #region Constructors

        /// <summary>
        /// Constructor accepting a reference to a ImageEditor Mode
        /// </summary>
        /// <param name="imageEditor"></param>
        /// <param name="value"></param>
        public ImageEditorModeIsOrIsNotVerificationDescriptor(Element imageEditor,
             ImageEditorMode value)
            : base(imageEditor)
        {
            // The expected mode; the Is or Is Not operator comes from the base class.
            imageEditorMode = value;

            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target ImageEditor control (of type RadImageEditor)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));

        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ImageEditorModeIsOrIsNotVerificationDescriptor()
        {
            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target ImageEditor control (of type RadImageEditor)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        #endregion // Constructors

        #region Public

        /// <summary>
        /// Gets or Sets value for the ImageEditor Mode to verify
        /// </summary>
        [Description("The ImageEditor Mode to verify."), Category("Behavior")]
        [DataMember(Name = "ImageEditorMode"), DataDriven]
        [SentenceParam("ImageEditorMode?", IsExtractedValue = true)]
        public ImageEditorMode ImageEditorMode
        {
            // Serialized as "ImageEditorMode", which is also the data-store key and sentence
            // parameter name.
            get { return imageEditorMode; }
            set
            {
                imageEditorMode = value;
                // The notified name matches the property so editors refresh the sentence
                // parameter.
                OnPropertyChanged("ImageEditorMode");
            }
        }

        #endregion // Public

        #region Overrides

        /// <summary>
        /// Overrided by derived classes to provide description of 
        /// what is the verification that will happen.
        /// </summary>
        protected override string Description
        {
            get 
            {
                // Extract-data steps describe only the property, because no expected mode exists
                // yet.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadImageEditor Mode";
                else
                return string.Format("mode is: {0}.", ImageEditorMode.ToString()); 
            }
        }

        /// <summary>
        /// Overrided by derived classes to provide more details in the case of
        /// failed verification.
        /// </summary>
        protected override string FailureMessage
        {
            // The failure text names the operator, which the description above does not.
            get { return string.Format("{0}: Mode by operator '{1}' verification failed!", "RadImageEditor", IsOrIsNot); }
        }

        /// <summary>
        /// Gets a list of Quick Tasks for this descriptor.
        /// </summary>
        /// <returns>The quick tasks for this descriptor</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // The quick task fills this descriptor with the editor's current mode.
            return new IQuickTask[] { new ImageEditorModeQuickTask() };
        }

      
        /// <summary>
        /// Helper method used to extract all required data from live
        /// ImageEditor RadImageEditor.
        /// </summary>
        /// <param name="targetHost">Live Host</param>
        /// <param name="dataStore">The Data store to use</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost
            , DescriptorValueStore dataStore)
        {
            
            //The target element is found in TargetElement property.   
            RadImageEditor radImageEditor = ControlElement.As<RadImageEditor>();
            
            //ImageEditor Mode
            dataStore.Add("ImageEditorMode", radImageEditor.Mode);
        }

        /// <summary>
        /// Method used to perform actual verification after (or without) extracting
        /// data from live application.
        /// </summary>
        /// <param name="dataStore">Data store with code obtained </param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            
            // The expected mode comes straight from the property and is not run through BindData.
            ImageEditorMode actual = dataStore.GetValue<ImageEditorMode>("ImageEditorMode");
            ImageEditorMode expected = ImageEditorMode;

            // Modes are compared by enum name, with actual first and expected second.
            return GenerateVerificationResult(actual.ToString(), expected.ToString());
        }

        /// <summary>
        /// Creates code string for the current descriptor
        /// </summary>
        /// <returns></returns>
        public override void ToCode()
        {
            // The enum value is passed itself, not its name as in the chart type descriptor.
            ToCode(typeof(RadImageEditor), "Mode", typeof(ImageEditorMode), ImageEditorMode);
        }

        /// <summary>
        /// Gets/Sets extended parameter information (used by editors or other translator code).
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called by editor UI when a param has been updated. This is also called when
        /// the sentence is first loaded.
        /// </summary>
        /// <param name="param"> sets parameter value.</param>
        /// <param name="context"> Sentence.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// This method is called by designers (like the Frigate Explorer) to notify the current 
        /// descriptor that it has been loaded into a sentence.
        /// </summary>
        /// <param name="context"> Sentence.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Filled only with a live element attached and the parameter still unset, so user
            // edits survive reloading.
            if (context.HasLiveDescriptor)
            {
                //Fill parameters.
                if (!context.Params["ImageEditorMode"].IsSet)
                {
                    // The current mode is read from the live editor at load time.
                    context.Params["ImageEditorMode"].Value = ControlElement.As<RadImageEditor>().Mode;
                }
            }
        }
        #endregion // Overrides
    }

	 /// <summary>
    /// Represents a descriptor for verifying the flipMode  of a ImageEditor
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorFlipModeIsOrIsNotVerificationDescriptor")]
    [Sentence("ImageEditor flipMode", "ImageEditor flipMode {IsOrIsNot} {ImageEditorFlipMode}")]
    public class ImageEditorFlipModeIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor,
         IExtendedParamEditorInfo
    {
        // Fields
        // ------------------------------------------
        private ImageEditorFlip imageEditorFlipMode;  
        
        #region Constructors

        /// <summary>
        /// Constructor accepting a reference to a ImageEditor flipMode
        /// </summary>
        /// <param name="imageEditor"></param>
        /// <param name="value"></param>
        public ImageEditorFlipModeIsOrIsNotVerificationDescriptor(Element imageEditor,
             ImageEditorFlip value)
            : base(imageEditor)
        {
            // The expected flip value, compared by name with the live FlipMode.
            imageEditorFlipMode = value;

            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target ImageEditor control (of type RadImageEditor)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));

        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ImageEditorFlipModeIsOrIsNotVerificationDescriptor()
        {
            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target ImageEditor control (of type RadImageEditor)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        #endregion // Constructors

        #region Public

        /// <summary>
        /// Gets or Sets value for the ImageEditor flipMode to verify
        /// </summary>
        [Description("The ImageEditor flipMode to verify."), Category("Behavior")]
        [DataMember(Name = "ImageEditorFlipMode"), DataDriven]
        [SentenceParam("ImageEditorFlipMode?", IsExtractedValue = true)]
        public ImageEditorFlip ImageEditorFlipMode
        {
            // Serialized as "ImageEditorFlipMode", the same key used by ExtractData, Verify and
            // the sentence parameter.
            get { return imageEditorFlipMode; }
            set
            {
                imageEditorFlipMode = value;
                // The notified name must match the property for binding to update.
                OnPropertyChanged("ImageEditorFlipMode");
            }
        }

        #endregion // Public

        #region Overrides

        /// <summary>
        /// Overrided by derived classes to provide description of 
        /// what is the verification that will happen.
        /// </summary>
        protected override string Description
        {
            get 
            {
                // Extract-data steps describe only the property.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadImageEditor flipMode";
                else
                    return string.Format("type is: {0}.", ImageEditorFlipMode.ToString()); 
            }
        }

        /// <summary>
        /// Overrided by derived classes to provide more details in the case of
        /// failed verification.
        /// </summary>
        protected override string FailureMessage
        {
            // The failure text shows the Is or Is Not operator for the flip check.
            get { return string.Format("{0}: flipMode by operator '{1}' verification failed!", "RadImageEditor", IsOrIsNot); }
        }

        /// <summary>
        /// Gets a list of Quick Tasks for this descriptor.
        /// </summary>
        /// <returns>The quick tasks for this descriptor</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // The quick task gives this descriptor the editor's current FlipMode.
            return new IQuickTask[] { new ImageEditorFlipModeQuickTask() };
        }

      
        /// <summary>
        /// Helper method used to extract all required data from live
        /// ImageEditor RadImageEditor.
        /// </summary>
        /// <param name="targetHost">Live Host</param>
        /// <param name="dataStore">The Data store to use</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost
            , DescriptorValueStore dataStore)
        {
            
            //The target element is found in TargetElement property.   
            RadImageEditor radImageEditor = ControlElement.As<RadImageEditor>();
            
            //ImageEditor flipMode
            dataStore.Add("ImageEditorFlipMode", radImageEditor.FlipMode);
        }

        /// <summary>
        /// Method used to perform actual verification after (or without) extracting
        /// data from live application.
        /// </summary>
        /// <param name="dataStore">Data store with code obtained </param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            
            // The live flip value stored by ExtractData; the expected one is the unbound property.
            ImageEditorFlip actual = dataStore.GetValue<ImageEditorFlip>("ImageEditorFlipMode");
            ImageEditorFlip expected = ImageEditorFlipMode;

            // Both values are compared as enum names, with actual first and expected second.
            return GenerateVerificationResult(actual.ToString(), expected.ToString());
        }

        /// <summary>
        /// Creates code string for the current descriptor
        /// </summary>
        /// <returns></returns>
        public override void ToCode()
        {
            // The generated code checks RadImageEditor.FlipMode against the enum value as it is.
            ToCode(typeof(RadImageEditor), "FlipMode", typeof(ImageEditorFlip), ImageEditorFlipMode);
        }

        /// <summary>
        /// Gets/Sets extended parameter information (used by editors or other translator code).
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called by editor UI when a param has been updated. This is also called when
        /// the sentence is first loaded.
        /// </summary>
        /// <param name="param"> sets parameter value.</param>
        /// <param name="context"> Sentence.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// This method is called by designers (like the Frigate Explorer) to notify the current 
        /// descriptor that it has been loaded into a sentence.
        /// </summary>
        /// <param name="context"> Sentence.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // The flip mode is filled from the live editor only when an element is attached and
            // the parameter is unset.
            if (context.HasLiveDescriptor)
            {
                //Fill parameters.
                if (!context.Params["ImageEditorFlipMode"].IsSet)
                {
                    // Reading FlipMode here touches the live control.
                    context.Params["ImageEditorFlipMode"].Value = ControlElement.As<RadImageEditor>().FlipMode;
                }
            }
        }
        #endregion // Overrides
    }

   /// <summary>
    /// This is a quick task for the control mode
    /// </summary>
    public class ImageEditorModeQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// The mode is captured once in Initialize and reused by DisplayMessage and GetTask.
        /// </summary>
        private ImageEditorMode imageEditorMode;

        // Methods
        // -------------------------------------
        /// <summary>
        /// Get quick task display message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Shows the enum member name, for example "Mode is 'Edit'".
                return string.Format("Mode is '{0}'", imageEditorMode.ToString());
            }
        }

        /// <summary>
        /// Initialize quick task.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement before it is read.
            base.Initialize(currentElement);

            RadImageEditor imageEditor = this.ControlElement.As<RadImageEditor>();
            imageEditorMode = imageEditor.Mode; 
           
            // Always offered, whatever the current mode is.
            return true;
        }

        /// <summary>
        /// Method to create the verification descriptor
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor's expected mode is the snapshot taken in Initialize.
            return new ImageEditorModeIsOrIsNotVerificationDescriptor(this.ControlElement, imageEditorMode);
        }
    }
}
