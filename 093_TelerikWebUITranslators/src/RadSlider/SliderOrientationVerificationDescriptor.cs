/*
 * Checks a RadSlider's orientation against an expected value, with Is or IsNot logic, at run time
 * and in generated code. The constructor stores the expected orientation and registers the slider
 * control type. Verify reads Orientation from the live control and throws a VerificationException
 * on a mismatch, and ToCode emits an equivalent assertion. The Orientation property is serialized,
 * data-driven and tied to the rule editor declared on the class, and GetQuickTasks links back to
 * SliderOrientationQuickTask.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSlider
{
    /// <summary>
    /// Verifies the Orientation of the Slider.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SliderOrientationVerificationDescriptor")]
    [ArtOfTest.WebAii.Design.Extensibility.RuleEditor("Slider Orientation Check", 
                                                                    typeof(SliderOrientationVerificationDescriptor))]
    public class SliderOrientationVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
		/// <summary>
		/// Initializes a new instance of the SliderOrientationVerificationDescriptor class.
		/// </summary>
		public SliderOrientationVerificationDescriptor()
        {
        }

        /// <summary>
        /// Only the expected orientation is taken here; IsOrIsNot is not set, so it keeps whatever
        /// value it has after the base constructor.
        /// </summary>
        public SliderOrientationVerificationDescriptor(Element radSlider, SliderOrientation expected)
            : base(radSlider)
        {
            sliderOrientation = expected;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSliderHtmlControl)); ;
        }

        /// <summary>
        /// The Orientation to be verified, set to the specified expected Orientation.
        /// </summary>
        [DataMember(Name="Orientation")]
        [Category("Behavior")]
        [Description("Slider orientation.")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDriven]
        public SliderOrientation Orientation { 
            get
            {
                return sliderOrientation;
            }
            set
            {
                sliderOrientation = value;
                // Raises the change notification for Orientation; assigning sliderOrientation
                // directly would skip it.
                OnPropertyChanged("Orientation");
            }
        }

        #region Protected properties
        protected override string Description
        {
            get
            {
                return string.Format(" orientation '{0}''{1}'.",
                    (IsOrIsNot == SimpleBooleanLogic.Is)? "is" : "is not",
                Orientation);
            }
        }
        #endregion

        #region VerificationDescriptor Implementation
        public override void Verify(Browser targetBrowser)
        {
            RadSliderHtmlControl slider = ControlElement.As<RadSliderHtmlControl>();
            SliderOrientation current = slider.Orientation;
            SliderOrientation expected = Orientation;

            // Is fails when the orientations differ and IsNot fails when they match. For example,
            // IsNot with the current orientation equal to the expected one throws.
            if ((IsOrIsNot == SimpleBooleanLogic.Is) ? (current != expected) : (current == expected))
            {
                string actual = "RadSlider orientation verification failed";
                // For IsNot the reported expectation gets a "not " prefix, so the exception reads
                // expected "not X" against actual "X".
                string expectedOrientation = (IsOrIsNot == SimpleBooleanLogic.Is) ? expected.ToString() : ("not " + expected.ToString());
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this, actual, expectedOrientation, current.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SliderOrientationQuickTask() };
        }
        #endregion
        #region CodeModelProvider Implementation
        public override void ToCode()
        {
            base.ToCode();
            string actual = "RadSlider orientation verification failed";
            // Passes the expected orientation and true for Is, the same inputs Verify compares
            // with.
            ToCode(actual,
                    typeof(RadSliderHtmlControl),
                    "Orientation",
                    Orientation,
                    IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion

        #region Private fields

        private SliderOrientation sliderOrientation;

        #endregion
    }
}
