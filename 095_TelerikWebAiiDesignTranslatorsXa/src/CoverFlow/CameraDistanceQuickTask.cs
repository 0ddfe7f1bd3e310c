/*
 * Captures a RadCoverFlow double or boolean property from the live control and turns it into a
 * verification that later compares the property against that captured value. It covers camera
 * distance, camera rotation and whether reflection is enabled. Initialize casts the target, reads
 * the property and hands the element and value to the base class. GetTask then builds the
 * descriptor from the base's ControlElement and Value, so it is meant to run after Initialize.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class CameraDistanceQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "camera distance"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "CameraDistance" is the property name the verification looks up when it runs, so it
            // must match the property read in Initialize.
            return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "CameraDistance", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The hard cast throws InvalidCastException if the target is not a FrameworkElement.
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            double cameraDistanceValue = coverFlow.CameraDistance;

            // The "radcoverflow" tag ties the task to the cover flow control rather than to its
            // items.
            base.Initialize("radcoverflow", actualElement, cameraDistanceValue);

            // Always returns true, so the task is offered whenever the casts above succeed.
            return true;
        }

        #endregion
    }

    public class CameraRotationQuickTask : RadControlPropertyQuickTask
    {
        #region Protected Properties

            protected override string PropertyDescription
            {
                get { return "camera rotation"; }
            }

            public override AutomationDescriptor GetTask()
            {
                // "CameraRotation" must name the same property that Initialize reads below.
                return new CoverFlowDoublePropertyVerification(this.ControlElement, this.Value, "CameraRotation", this.PropertyDescription);
            }

            public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
            {
                FrameworkElement actualElement = (FrameworkElement)currentElement;

                RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
                double cameraRotationValue = coverFlow.CameraRotation;

                base.Initialize("radcoverflow", actualElement, cameraRotationValue);

                return true;
            }

        #endregion

    }

    /// <summary>
    /// Uses the is/is-not base, so the task reads as "reflection is (not) enabled" from
    /// DescriptionStart and PropertyDescription.
    /// </summary>
    public class IsReflectionEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {

        #region Protected Properties

        protected override string DescriptionStart
        {
            get
            {
                return "reflection";
            }
        }

        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsReflectionEnabled" is the only name
            // CoverFlowReflectionEnabledVerification.GetValueByProperty accepts; any other name
            // throws at verification time.
            return new CoverFlowReflectionEnabledVerification(this.ControlElement, this.Value, "IsReflectionEnabled");
        }


        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            RadCoverFlow coverFlow = actualElement.CastAs<RadCoverFlow>();
            // The captured boolean becomes the expected state; for example, true records that
            // reflection is enabled.
            bool reflectionEnabledValue = coverFlow.IsReflectionEnabled;

            base.Initialize("radcoverflow", actualElement, reflectionEnabledValue);

            return true;
        }

        #endregion
    }
}
