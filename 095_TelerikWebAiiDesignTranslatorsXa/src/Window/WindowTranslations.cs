/*
 * Defines verification steps for the state of a RadWindow, and the quick tasks that offer them
 * from a live window. Each verification resolves its property name in GetValueByProperty with a
 * switch over IRadWindow members and throws InvalidOperationException for any name it does not
 * handle. Each quick task reads the current property value in Initialize, passing the "radwindow"
 * tag. Its GetTask then builds the matching verification with that Value and a property name
 * string. That string must equal a case label in the verification's GetValueByProperty, or the
 * step throws when it is evaluated. Verifications list their quick tasks through
 * IQuickTasks.GetQuickTasks.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    #region WindowCanMoveVerification
    /// <summary>
    /// Is/is-not verification of whether the window can be moved, read from IRadWindow.CanMove.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadWindowCanMoveVerification")]
    public class WindowCanMoveVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public WindowCanMoveVerification() : base("radwindow", typeof(IRadWindow)) { }
        public WindowCanMoveVerification(FrameworkElement element, object value, string propertyName)
            : base("radwindow", element, value, typeof(IRadWindow), propertyName) { }

        protected override string Description
        {
            get
            {
                // An extraction step uses the fixed noun phrase "movability." in place of the
                // can/cannot sentence.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "movability.";
                }
                // Is gives "can be moved." and IsNot gives "cannot be moved."
                string qualifier = (this.IsOrIsNot == IsOrIsNot.Is) ? "can" : "cannot";
                return string.Format("{0} be moved.", qualifier);
            }
        }

        protected override object GetValueByProperty(string name)
        {
            // Only "CanMove" is recognised; any other name throws below.
            IRadWindow control = ControlElement.CastAs<IRadWindow>();
            switch (name)
            {
                case "CanMove":
                    return control.CanMove;
            }

            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Offers a single quick task, CanMoveQuickTask, whose GetTask builds this verification
            // with "CanMove".
            return new IQuickTask[] { new CanMoveQuickTask() };
        }
    }
    #endregion WindowCanMoveVerification

    #region WindowCanCloseVerification
    /// <summary>
    /// Is/is-not verification of IRadWindow.CanClose; apart from its wording it has the same shape
    /// as WindowCanMoveVerification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadWindowCanCloseVerification")]
    public class WindowCanCloseVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public WindowCanCloseVerification() : base("radwindow", typeof(IRadWindow)) { }
        public WindowCanCloseVerification(FrameworkElement element, object value, string propertyName)
            : base("radwindow", element, value, typeof(IRadWindow), propertyName) { }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // The extraction text here is "can be closed state", with no trailing period.
                    return "can be closed state";
                }
                string qualifier = (this.IsOrIsNot == IsOrIsNot.Is) ? "can" : "cannot";
                return string.Format("{0} be closed.", qualifier);
            }
        }

        protected override object GetValueByProperty(string name)
        {
            // Only "CanClose" is recognised; other names throw.
            IRadWindow control = ControlElement.CastAs<IRadWindow>();
            switch (name)
            {
                case "CanClose":
                    return control.CanClose;
            }

            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CanCloseQuickTask() };
        }
    }
    #endregion WindowCanCloseVerification

    #region WindowRestoreMinimizedLocationVerification
    /// <summary>
    /// Is/is-not verification of RestoreMinimizedLocation. It has no Description override, so its
    /// text comes from the base using the two strings passed in the constructor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadWindowRestoreMinimizedLocationVerification")]
    public class WindowRestoreMinimizedLocationVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public WindowRestoreMinimizedLocationVerification() : base("radwindow", typeof(IRadWindow)) { }
        /// <summary>
        /// "minimized location" and "restored" are the same strings
        /// RestoreMinimizedLocationQuickTask returns as DescriptionStart and PropertyDescription.
        /// </summary>
        public WindowRestoreMinimizedLocationVerification(FrameworkElement element, object value, string propertyName)
            : base("radwindow", element, value, typeof(IRadWindow), propertyName, "minimized location", "restored") { }

        protected override object GetValueByProperty(string name)
        {
            // Only "RestoreMinimizedLocation" is recognised; other names throw.
            IRadWindow control = ControlElement.CastAs<IRadWindow>();
            switch (name)
            {
                case "RestoreMinimizedLocation":
                    return control.RestoreMinimizedLocation;
            }

            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RestoreMinimizedLocationQuickTask() };
        }
    }
    #endregion WindowRestoreMinimizedLocationVerification

    #region WindowIsOrIsNotVerification
    /// <summary>
    /// Performs various IsOrIsNot verifications on a RadWindow instance.
    /// </summary>
    [Serializable]    
    [Sentence("Window State", "Window{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name = "RadWindowIsOrIsNotVerification")]
    public class WindowIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public WindowIsOrIsNotVerification() : base("radwindow", typeof(IRadWindow)) { }

        public WindowIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string stateDescription)
            : base("radwindow", element, value, typeof(IRadWindow), propertyName, stateDescription) { }

        /// <summary>
        /// An empty control description keeps the control name out of the sentence text.
        /// </summary>
        public override string ControlDescription
        {
            get
            {
                return string.Empty;
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Five quick tasks, one for each state mapped in
            // InitializeDescriptionPropertyReference.
            return new IQuickTask[] 
            {
                new IsOpenQuickTask()
                ,new IsModalQuickTask()
                ,new IsMaximizedQuickTask()
                ,new IsMinimizedQuickTask()
                ,new IsActiveQuickTask()
            };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps each description word to the property name GetValueByProperty switches on, e.g.
            // "active window" maps to "IsActiveWindow". A new entry needs a matching case below.
            DescriptionPropertyReference["open"] = "IsOpen";
            DescriptionPropertyReference["modal"] = "IsModal";
            DescriptionPropertyReference["maximized"] = "IsMaximized";
            DescriptionPropertyReference["minimized"] = "IsMinimized";
            DescriptionPropertyReference["active window"] = "IsActiveWindow";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Default sentence parameters, keyed by the placeholders in the Sentence attribute's
            // "{IsOrIsNot}{PropertyDescription}" pattern.
            DefaultSentenceLoadParameters["PropertyDescription"] = "open";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsOpen";
        }

        /// <summary>
        /// Gets the value of the verified property.
        /// </summary>
        /// <param name="name">Name of the property as returned by the PropertyName property.</param>
        /// <returns>The value of the specified property</returns>
        protected override object GetValueByProperty(string name)
        {
            IRadWindow control = ControlElement.CastAs<IRadWindow>();
            // Each case label matches a value in DescriptionPropertyReference; any other name
            // falls through to the throw.
            switch (name)
            {
                case "IsOpen":
                    return control.IsOpen;
                case "IsModal":
                    return control.IsModal;
                case "IsMaximized":
                    return control.IsMaximized;
                case "IsMinimized":
                    return control.IsMinimized;
                case "IsActiveWindow":
                    return control.IsActiveWindow;
            }

            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
    #endregion WindowIsOrIsNotVerification

    #region Window quick tasks
    /// <summary>
    /// Quick task offering WindowCanCloseVerification; IsPositiveValue picks "can be closed." or
    /// "cannot be closed."
    /// </summary>
    public class CanCloseQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string Description
        {
            get
            {
                string qualifier = (this.IsPositiveValue) ? "can" : "cannot";
                return string.Format("{0} be closed.", qualifier);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "CanClose" must match the case label in
            // WindowCanCloseVerification.GetValueByProperty.
            return new WindowCanCloseVerification(ControlElement, Value, "CanClose");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            bool value = targetElement.CastAs<IRadWindow>().CanClose;
            this.Initialize("radwindow", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Quick task offering WindowCanMoveVerification, worded like CanCloseQuickTask.
    /// </summary>
    public class CanMoveQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string Description
        {
            get
            {
                string qualifier = (this.IsPositiveValue) ? "can" : "cannot";
                return string.Format("{0} be moved.", qualifier);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "CanMove" must match the case label in WindowCanMoveVerification.GetValueByProperty.
            return new WindowCanMoveVerification(ControlElement, Value, "CanMove");
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            bool value = targetElement.CastAs<IRadWindow>().CanMove;
            this.Initialize("radwindow", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Quick task checking the window's ActualHeight as a double, captured at Initialize.
    /// </summary>
    public class HeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "actual height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new WindowDoublePropertyVerification(ControlElement, Value, "ActualHeight", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            double value = targetElement.CastAs<IRadWindow>().ActualHeight;
            this.Initialize("radwindow", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Quick task checking the window's ActualWidth as a double, captured at Initialize.
    /// </summary>
    public class WidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "actual width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new WindowDoublePropertyVerification(ControlElement, Value, "ActualWidth", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            double value = targetElement.CastAs<IRadWindow>().ActualWidth;
            this.Initialize("radwindow", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Quick task checking the window's Title as a string through WindowStringPropertyVerification.
    /// </summary>
    public class TitleQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "title"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new WindowStringPropertyVerification(ControlElement, Value, "Title", PropertyDescription);
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            string value = targetElement.CastAs<IRadWindow>().Title;
            this.Initialize("radwindow", targetElement, value);

            return true;
        }
    }

    /// <summary>
    /// Quick task for RestoreMinimizedLocation; its two description strings match the ones the
    /// verification's constructor passes to its base.
    /// </summary>
    public class RestoreMinimizedLocationQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            get { return "minimized location"; }
        }
        protected override string PropertyDescription
        {
            get { return "restored"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "RestoreMinimizedLocation" matches the only case in that verification's
            // GetValueByProperty.
            return new WindowRestoreMinimizedLocationVerification(ControlElement, Value, "RestoreMinimizedLocation");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            bool value = targetElement.CastAs<IRadWindow>().RestoreMinimizedLocation;
            this.Initialize("radwindow", targetElement, value);

            return true;
        }
    }
    #endregion Window quick tasks
}
