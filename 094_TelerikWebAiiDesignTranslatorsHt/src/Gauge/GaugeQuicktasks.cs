/*
 * Quick tasks for a RadGauge each read one property of the control, show it in a message, and
 * build the matching verification step from it. Every class follows one sequence: Initialize calls
 * base.Initialize, reads the property through ControlElement into a field and returns true.
 * DisplayMessage formats that field, and GetTask passes it to the descriptor constructor as the
 * expected value. The value is captured once in Initialize, so GetTask builds a step for what the
 * gauge showed then, even if the control changed afterwards.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Gauge
{
    public class GaugeMinValueQuicktask : RadControlQuickTask
    {
        #region Fields (1)

        /// <summary>
        /// Holds the value captured in Initialize. It stays 0 until Initialize runs, so GetTask
        /// called first would build a step expecting 0.
        /// </summary>
        int gaugeMinValue;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadGauge control min value is '{0}'.", gaugeMinValue);
            }
        }
        #endregion Properties
        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            // Runs before ControlElement is used below. Its result is ignored, and true is
            // returned regardless, so this task is offered for any element passed in.
            base.Initialize(currentElement);
            RadGauge gauge = ControlElement.As<RadGauge>();

            gaugeMinValue = gauge.MinValue;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Example: a gauge whose MinValue was 0 at Initialize gives a descriptor expecting 0.
            return new GaugeMinValueDescriptor(ControlElement, gaugeMinValue);
        }

        #endregion Methods
    }

    public class GaugeMaxValueQuicktask : RadControlQuickTask
    {
        #region Fields (1)

        int gaugeMaxValue;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                // Example: a MaxValue of 100 displays as "RadGauge control max value is '100'."
                return string.Format("RadGauge control max value is '{0}'.", gaugeMaxValue);
            }
        }
        #endregion Properties
        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadGauge gauge = ControlElement.As<RadGauge>();

            // Captured once; later changes to the gauge are not reflected in GetTask.
            gaugeMaxValue = gauge.MaxValue;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GaugeMaxValueDescriptor(ControlElement, gaugeMaxValue);
        }

        #endregion Methods
    }

    public class GaugeValueQuicktask : RadControlQuickTask
    {
        #region Fields (1)

        int gaugeValue;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadGauge control value is '{0}'.", gaugeValue);
            }
        }
        #endregion Properties
        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadGauge gauge = ControlElement.As<RadGauge>();

            gaugeValue = gauge.Value;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The constructed descriptor also registers RadGauge for its control name.
            return new GaugeValueDescriptor(ControlElement, gaugeValue);
        }

        #endregion Methods
    }

    public class GaugeWidthQuicktask : RadControlQuickTask
    {
        #region Fields (1)

        int widthValue;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                // The pixel unit is display text only; the descriptor receives the bare int.
                return string.Format("RadGauge control width is '{0}' pixels.", widthValue);
            }
        }
        #endregion Properties
        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadGauge gauge = ControlElement.As<RadGauge>();
            widthValue = gauge.Width;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GaugeWidthDescriptor(ControlElement, widthValue);
        }

        #endregion Methods
    }

    public class GaugeHeightQuicktask : RadControlQuickTask
    {
        #region Fields (1)

        int heightValue;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadGauge control height is '{0}' pixels.", heightValue);
            }
        }
        #endregion Properties
        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadGauge gauge = ControlElement.As<RadGauge>();
            // Captured as an int and passed unchanged to GaugeHeightDescriptor.
            heightValue = gauge.Height;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GaugeHeightDescriptor(ControlElement, heightValue);
        }

        #endregion Methods
    }

    /// <summary>
    /// Derives from the is / is not quick task base, unlike the other gauge tasks, to match the is
    /// / is not descriptor it builds.
    /// </summary>
    public class GaugeTypeQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1)

        GaugeType gaugeType;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                // Shows the enum member name of the captured type.
                return string.Format("Type is '{0}'", gaugeType.ToString());
            }
        }
        #endregion Properties
        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadGauge gauge = ControlElement.As<RadGauge>();

            gaugeType = gauge.GaugeType;
            
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GaugeTypeIsOrIsNotVerificationDescriptor(ControlElement, gaugeType);
        }

        #endregion Methods
    }

    public class GaugeSkinQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        string gaugeSkin;

        #endregion Fields

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                // A null and an empty skin both give "there is no Skin.", but GetTask still passes
                // that null or empty value on as the expected skin.
                if (!string.IsNullOrEmpty(gaugeSkin))
                {
                    return string.Format("Skin is '{0}'.", gaugeSkin);
                }
                else
                {
                    return "there is no Skin.";
                }
            }
        }
        #endregion Properties
        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadGauge gauge = ControlElement.As<RadGauge>();

            gaugeSkin = gauge.Skin;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new GaugeSkinVerificationDescriptor(ControlElement, gaugeSkin);
        }

        #endregion Methods
    }
}
