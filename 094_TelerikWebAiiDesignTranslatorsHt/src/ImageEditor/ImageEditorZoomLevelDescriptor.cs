/*
 * Verifies a RadImageEditor's zoom level against a number, using a chosen comparison operator. The
 * constructor stores the expected level. ExtractData records the control's live ZoomLevel under
 * "ImageEditorZoomLevel", and Verify compares that runtime value with the expected one through
 * GenerateVerificationResult. The same name serves as the data member name, the stored key and the
 * bound property in ToCode, which ties the three together.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
    [Serializable()]
    [DataContract(Name = "ImageEditorZoomLevelDescriptor")]
    public class ImageEditorZoomLevelDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected level behind ImageEditorZoomLevel. It is 0 after the parameterless constructor
        /// until the property is set.
        /// </summary>
        private int zoomLevelValue;

        public ImageEditorZoomLevelDescriptor(Element imageEditor, int zoomLevel)
            : base(imageEditor)
        {
            zoomLevelValue = zoomLevel;
            // Registers RadImageEditor under ControlName, matching the As<RadImageEditor>() cast
            // in ExtractData.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        public ImageEditorZoomLevelDescriptor()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "ImageEditorZoomLevel")]
        [Description("The ImageEditor zoomLevel.")]
        [SentenceParam("", IsExtractedValue = true)]
        public int ImageEditorZoomLevel
        {
            get
            {
                return zoomLevelValue;
            }
            set
            {
                zoomLevelValue = value;
                OnPropertyChanged("ImageEditorZoomLevel");
            }
        }

        protected override String Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor zoomLevel .";
                }
                else
                {
                    // Text for non-extraction steps puts the operator before the expected value;
                    // an expected level of 150 appears as '150' after the operator text.
                    return string.Format("RadImageEditor image zoomLevel  '{0}' '{1}'.",
                                    CompareType, ImageEditorZoomLevel);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor zoomLevel by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ImageEditorZoomLevelQuicktask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ImageEditorZoomLevel", ControlElement.As<RadImageEditor>().ZoomLevel);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes from BindData under the property's name, not from the field
            // directly. The runtime value comes from the key ExtractData wrote.
            // GenerateVerificationResult receives the runtime value first and the expected value
            // second.
            int expectedValue = BindData<int>("ImageEditorZoomLevel");
            int runtimeValue = dataStore.GetValue<int>("ImageEditorZoomLevel");

            return GenerateVerificationResult(runtimeValue, expectedValue);
        }

        public override void ToCode()
        {
            // Names the control property ZoomLevel and the descriptor property
            // ImageEditorZoomLevel, the same pair that ExtractData and Verify use.
            ToCode(typeof(RadImageEditor), "ZoomLevel", "ImageEditorZoomLevel");
        }
    }
}
