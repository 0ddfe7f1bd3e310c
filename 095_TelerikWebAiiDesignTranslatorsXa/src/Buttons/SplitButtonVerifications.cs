/*
 * Defines verification descriptors for drop-down and split buttons, plus the quick tasks that
 * create them. Each descriptor fixes its control key and interface, maps readable phrases to
 * property paths, picks a default phrase, and resolves a path to the live value in
 * GetValueByProperty, throwing InvalidOperationException for any path it does not list. Each quick
 * task reads the current value in Initialize, may decline by returning false, and GetTask then
 * builds the matching descriptor from ControlElement and that captured Value.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    /// <summary>
    /// Checks a numeric size of a drop-down button; the phrases "width" and "height" select the
    /// element's own Width and Height.
    /// </summary>
    [Serializable]
    [Sentence("DropDown Dimensions", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "RadDropDownDoublePropertyVerification")]
    public class DropDownDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public DropDownDoublePropertyVerification()
            : base("raddropdownbutton", typeof(IRadDropDownButton))
        { }					//Required for serialization
        /// <summary>
        /// Recording constructor: value is the expected number, and propertyName must be "Width" or
        /// "Height", the two paths GetValueByProperty handles.
        /// </summary>
        public DropDownDoublePropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddropdownbutton", element, value, typeof(IRadDropDownButton), propertyName, propertyDescription) { }
                
        /// <summary>
        /// Offers one quick task per dimension, matching the two phrases mapped below.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new DropDownWidthQuickTask(),
                new DropDownHeightQuickTask()
            };
        }

        /// <summary>
        /// Keys are the phrases used in the sentence, and values are the paths GetValueByProperty
        /// switches on. A key added here needs a matching case there, or evaluation throws.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["width"] = "Width";
            DescriptionPropertyReference["height"] = "Height";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // With no phrase chosen, the sentence starts on "width", which resolves through the
            // map above to the "Width" path.
            DefaultSentenceLoadParameters["PropertyDescription"] = "width";
        }

        /// <summary>
        /// Reads the sizes straight off the wrapped element without casting to IRadDropDownButton.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            switch (name)
            {
                case "Width":
                    return ControlElement.Width;
                case "Height":
                    return ControlElement.Height;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Checks the visibility of a drop-down button's indicator; only the
    /// DropDownIndicatorVisibility path is recognised.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadDropDownVisibilityPropertyVerification")]
    public class DropDownVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        public DropDownVisibilityPropertyVerification()
            : base("raddropdownbutton", typeof(IRadDropDownButton))
        { }					//Required for serialization
        public DropDownVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddropdownbutton", element, value, typeof(IRadDropDownButton), propertyName, propertyDescription) { }

        protected override object GetValueByProperty(string name)
        {
            // The cast runs before the switch, so it happens even for a path that then falls
            // through to the exception.
            IRadDropDownButton radDropDownButton = ControlElement.CastAs<IRadDropDownButton>();
            switch (name)
            {
                case "DropDownIndicatorVisibility":
                    return radDropDownButton.DropDownIndicatorVisibility;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new DropDownIndicatorVisibilityQuickTask()
            };
        }
    }

    /// <summary>
    /// Is/is-not check of the split button's CloseOnEscape flag. The recording constructor fixes
    /// the path to "CloseOnEscape", so callers pass only the element and the expected value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSplitButtonClosesOnEscapeVerification")]
    public class SplitButtonClosesOnEscapeVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public SplitButtonClosesOnEscapeVerification()
            : base("radsplitbutton", typeof(IRadSplitButton))
        { }					//Required for serialization
        public SplitButtonClosesOnEscapeVerification(FrameworkElement element, object value)
            : base("radsplitbutton", element, value, typeof(IRadSplitButton), "CloseOnEscape")
        { }

        protected override string Description
        {
            get
            {
                // The wording comes from IsOrIsNot alone: Is gives "closes on escape.", and any
                // other value gives "doesn't close on escape.".
                string action = IsOrIsNot == IsOrIsNot.Is ? "closes" : "doesn't close";
                return string.Format("{0} on escape.", action);
            }
        }

        /// <summary>
        /// "CloseOnEscape" is the only path, the same one the recording constructor fixes.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadSplitButton radSplitButton = ControlElement.CastAs<IRadSplitButton>();
            switch (name)
            {
                case "CloseOnEscape":
                    return radSplitButton.CloseOnEscape;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
            new SplitButtonClosesOnEscapeQuickTask()
        };
        }
    }

    /// <summary>
    /// Compares the text of the split button's inner button element, reached through ButtonElement,
    /// against an expected string.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSplitButtonStringPropertyVerification")]
    [Sentence("SplitButton Text", "{PropertyDescription}{Comparison}{Value}")]
    public class SplitButtonStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public SplitButtonStringPropertyVerification()
            : base("radsplitbutton", typeof(IRadSplitButton))
        { }					//Required for serialization
        public SplitButtonStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radsplitbutton", element, value, typeof(IRadSplitButton), propertyName, propertyDescription) { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new SplitButtonTextQuickTask()
            };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The single phrase "button text" maps to the dotted path that GetValueByProperty
            // matches below.
            DescriptionPropertyReference["button text"] = "ButtonElement.Text";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "button text";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadSplitButton radSplitButton = ControlElement.CastAs<IRadSplitButton>();
            switch (name)
            {
                // The dotted path is matched as one literal case label, not walked segment by
                // segment, so any new nested path needs its own case.
                case "ButtonElement.Text":
                    return radSplitButton.ButtonElement.Text;
            }
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Compares the split button's DropDownWidth and DropDownHeight, whereas
    /// DropDownDoublePropertyVerification reads element Width and Height. Both types use the same
    /// sentence name "DropDown Dimensions".
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSplitButtonDoublePropertyVerification")]
    [Sentence("DropDown Dimensions", "{PropertyDescription}{Comparison}{Value}")]
    public class SplitButtonDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public SplitButtonDoublePropertyVerification()
            : base("radsplitbutton", typeof(IRadSplitButton))
        { }					//Required for serialization
        public SplitButtonDoublePropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radsplitbutton", element, value, typeof(IRadSplitButton), propertyName, propertyDescription) { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new SplitButtonDropDownWidthQuickTask(),
                new SplitButtonDropDownHeightQuickTask()
            };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // These phrases equal the PropertyDescription of the drop-down height quick task,
            // which passes the "DropDownHeight" path.
            DescriptionPropertyReference["drop down width"] = "DropDownWidth";
            DescriptionPropertyReference["drop down height"] = "DropDownHeight";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Without a chosen phrase the sentence starts on "drop down width".
            DefaultSentenceLoadParameters["PropertyDescription"] = "drop down width";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadSplitButton radSplitButton = ControlElement.CastAs<IRadSplitButton>();

            switch (name)
            {
                case "DropDownWidth":
                    return radSplitButton.DropDownWidth;
                case "DropDownHeight":
                    return radSplitButton.DropDownHeight;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Is/is-not checks of three boolean states: whether the drop-down popup is open, IsChecked and
    /// IsToggle. The sentence template places IsOrIsNot between the fixed words "split button" and
    /// the chosen phrase, such as "open".
    /// </summary>
    [Serializable]
    [Sentence("SplitButton State", "split button{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name = "RadSplitButtonIsOrIsNotVerification")]
    public class SplitButtonIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public SplitButtonIsOrIsNotVerification() :
            base("radsplitbutton", typeof(IRadSplitButton))
        { }					//Required for serialization

        /// <summary>
        /// Unlike the other recording constructors, this one also takes descriptionStart and passes
        /// it to the base with the path and phrase.
        /// </summary>
        public SplitButtonIsOrIsNotVerification(
           FrameworkElement element,
           object value, string propertyName, string descriptionStart, string propertyDescription)
            : base("radsplitbutton", element, value, typeof(IRadSplitButton),
            propertyName, descriptionStart, propertyDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
            new SplitButtonDropDownPopupOpenQuickTask(),
            new SplitButtonIsCheckedQuickTask(),
            new SplitButtonIsToggleQuickTask()
        };
        }
       

        /// <summary>
        /// "checked" and "toggle" match the PropertyDescription values of the quick tasks below,
        /// which pass the same "IsChecked" and "IsToggle" paths.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["open"] = "DropDownPopupElement.IsOpen";
            DescriptionPropertyReference["checked"] = "IsChecked";
            DescriptionPropertyReference["toggle"] = "IsToggle";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Without a chosen phrase the sentence opens on "open".
            DefaultSentenceLoadParameters["PropertyDescription"] = "open";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "DropDownPopupElement.IsOpen";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadSplitButton radSplitButton = ControlElement.CastAs<IRadSplitButton>();

            switch (name)
            {
                case "DropDownPopupElement.IsOpen":
                    // Reaches the popup through DropDownPopupElement and reads IsOpen at the
                    // moment of evaluation.
                    return radSplitButton.DropDownPopupElement.IsOpen;
                case "IsChecked":
                    return radSplitButton.IsChecked;
                case "IsToggle":
                    return radSplitButton.IsToggle;

            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Checks whether the split button's drop-down indicator is visible.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSplitButtonVisibilityPropertyVerification")]
    public class SplitButtonVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        public SplitButtonVisibilityPropertyVerification()
            : base("radsplitbutton", typeof(IRadSplitButton))
        { }					//Required for serialization
        public SplitButtonVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radsplitbutton", element, value, typeof(IRadSplitButton), propertyName, propertyDescription) { }

        protected override object GetValueByProperty(string name)
        {
            IRadSplitButton radSplitButton = ControlElement.CastAs<IRadSplitButton>();
            switch (name)
            {
                // Both the ComputedVisibility and the Visibility paths return ComputedVisibility,
                // so a descriptor stored with either name evaluates the same value.
                case "DropDownIndicatorElement.ComputedVisibility":
                case "DropDownIndicatorElement.Visibility":
                    return radSplitButton.DropDownIndicatorElement.ComputedVisibility;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new SplitButtonIndicatorVisibilityQuickTask()
            };
        }
    }

    /// <summary>
    /// Quick task behind SplitButtonClosesOnEscapeVerification; it captures the current
    /// CloseOnEscape value as the expected one.
    /// </summary>
    public class SplitButtonClosesOnEscapeQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string Description
        {
            get
            {
                // IsPositiveValue picks the wording, mirroring the verification's own Description.
                string action = IsPositiveValue ? "closes" : "doesn't close";
                return string.Format("{0} on escape.", action);
            }
        }

        //When executed, this will create a new descriptor
        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonClosesOnEscapeVerification(ControlElement, Value);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The unchecked cast assumes the target is a XAML FrameworkElement. Once the current
            // flag is recorded under the "radsplitbutton" key, the method returns true and never
            // declines.
            FrameworkElement element = ((FrameworkElement)currentElement);
            bool value = element.CastAs<IRadSplitButton>().CloseOnEscape;
            Initialize("radsplitbutton", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures IsToggle; GetTask then builds an is/is-not verification on the "IsToggle" path with
    /// the phrase "toggle".
    /// </summary>
    public class SplitButtonIsToggleQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "toggle"; }
        }
        //When executed, this will create a new descriptor
        public override AutomationDescriptor GetTask()
        {
            // DescriptionStart comes from the base quick task and is passed through with the
            // phrase.
            return new SplitButtonIsOrIsNotVerification(ControlElement, Value, 
                "IsToggle", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = ((FrameworkElement)currentElement);
            bool value = element.CastAs<IRadSplitButton>().IsToggle;
            Initialize("radsplitbutton", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures IsChecked; GetTask then builds an is/is-not verification on the "IsChecked" path
    /// with the phrase "checked".
    /// </summary>
    public class SplitButtonIsCheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "checked"; }
        }
        //When executed, this will create a new descriptor
        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonIsOrIsNotVerification(ControlElement, Value, "IsChecked", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = ((FrameworkElement)currentElement);
            bool value = element.CastAs<IRadSplitButton>().IsChecked;
            Initialize("radsplitbutton", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures the inner button's text for a string verification on the "ButtonElement.Text" path.
    /// </summary>
    public class SplitButtonTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "button text"; }
        }
        //When executed, this will create a new descriptor
        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonStringPropertyVerification(ControlElement, Value, "ButtonElement.Text", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = ((FrameworkElement)currentElement);
            string value = element.CastAs<IRadSplitButton>().ButtonElement.Text;
            // A null text makes Initialize return false, so no text quick task is offered for that
            // button.
            if (value == null)
            {
                return false;
            }
            Initialize("radsplitbutton", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures DropDownHeight for a numeric verification on the "DropDownHeight" path.
    /// </summary>
    public class SplitButtonDropDownHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "drop down height"; }
        }

        //When executed, this will create a new descriptor
        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonDoublePropertyVerification(ControlElement, Value, "DropDownHeight", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = ((FrameworkElement)currentElement);
            double value = element.CastAs<IRadSplitButton>().DropDownHeight;

            // A NaN height makes Initialize return false, so no verification is built from a value
            // that cannot be compared as a number.
            if (Double.IsNaN(value))
            {
                return false;
            }
            Initialize("radsplitbutton", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures the indicator's ComputedVisibility, which is always accepted, and builds the
    /// visibility verification on that exact path, one of the two names GetValueByProperty accepts.
    /// </summary>
    public class SplitButtonIndicatorVisibilityQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "indicator visibility"; }
        }
        //When executed, this will create a new descriptor
        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonVisibilityPropertyVerification(ControlElement, Value, "DropDownIndicatorElement.ComputedVisibility", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = ((FrameworkElement)currentElement);
            ArtOfTest.WebAii.Silverlight.UI.Visibility value = element.CastAs<IRadSplitButton>().DropDownIndicatorElement.ComputedVisibility;
            Initialize("radsplitbutton", element, value);
            return true;
        }
    }
}
