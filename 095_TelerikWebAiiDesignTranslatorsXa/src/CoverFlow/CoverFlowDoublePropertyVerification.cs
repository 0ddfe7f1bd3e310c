/*
 * Builds a verification step that compares one numeric setting of a RadCoverFlow control with an
 * expected value. A readable phrase chosen in the step sentence is turned into a key through
 * DescriptionPropertyReference. GetValueByProperty then turns that key into a value read from the
 * control. GetQuickTasks supplies eight ready-made checks, one for each mapped setting. The
 * phrases, the keys and the switch cases must stay in step.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow 
{
    /// <summary>
    /// The DataContract name fixes the serialized type name apart from the class name. The Sentence
    /// template places the description, then the comparison, then the expected value in the step
    /// text.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadCoverFlowDoublePropertyVerification")]
    [Sentence("CoverFlow Settings", "{PropertyDescription}{Comparison}{Value}")]
    public class CoverFlowDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public CoverFlowDoublePropertyVerification()
            : base("radcoverflow", typeof(RadCoverFlow))
        {
        }

        /// <summary>
        /// Used when a step is built for a concrete element. value is the expected value,
        /// propertyName must be a key handled by GetValueByProperty, and propertyDescription is the
        /// phrase shown in the sentence.
        /// </summary>
        public CoverFlowDoublePropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radcoverflow", element, value, typeof(RadCoverFlow), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            // The tasks are listed in the same order as the phrases mapped below.
            return new IQuickTask[] { new CameraDistanceQuickTask(), new CameraRotationQuickTask(), new RotationYQuickTask(), new ItemScaleQuickTask(), new DistanceBetweenItemsQuickTask(), new DistanceFromSelectedItemQuickTask(), new OffsetXQuickTask(), new OffsetYQuickTask()};

        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each right-hand key needs a matching case in GetValueByProperty, or reading it
            // throws InvalidOperationException.
            DescriptionPropertyReference["camera distance"] = "CameraDistance";
            DescriptionPropertyReference["camera rotation"] = "CameraRotation";
            DescriptionPropertyReference["rotation Y"] = "RotationY";
            DescriptionPropertyReference["item scale"] = "ItemScale";
            DescriptionPropertyReference["distance between items"] = "DistanceBetweenItems";
            DescriptionPropertyReference["distance from selected item"] = "DistanceFromSelectedItem";
            DescriptionPropertyReference["offset X"] = "OffsetX";
            DescriptionPropertyReference["offset Y"] = "OffsetY";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This default has to be one of the phrases mapped above, so a new step starts as a
            // camera distance check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "camera distance";
        }

        protected override Object GetValueByProperty(string name)
        {
            // The control element is cast again on every call before the named setting is read
            // from it.
            RadCoverFlow coverflow = ControlElement.CastAs<RadCoverFlow>();

            switch (name)
            {
                case "CameraDistance":
                    return coverflow.CameraDistance;

                case "CameraRotation":
                    return coverflow.CameraRotation;

                case "RotationY":
                    return coverflow.RotationY;
                    
                case "ItemScale":
                    return coverflow.ItemScale;

                case "DistanceBetweenItems":
                    return coverflow.DistanceBetweenItems;

                case "DistanceFromSelectedItem":
                    return coverflow.DistanceFromSelectedItem;

                case "OffsetX":
                    return coverflow.OffsetX;

                case "OffsetY":
                    return coverflow.OffsetY;

                default:
                    // Any key without a case ends the check here, and the message names that key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
