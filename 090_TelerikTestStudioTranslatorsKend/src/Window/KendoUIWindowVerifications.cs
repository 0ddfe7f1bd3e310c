/*
 * Defines three is-or-is-not verification steps for a Kendo window: maximized, minimized and
 * modal. Each constructor turns the recorded boolean into Is or IsNot and registers KendoWindow as
 * the control type. During a run, ExtractData stores the live flag in the value store under a
 * fixed key. Verify reads that key back, rebuilds the expected boolean from IsOrIsNot, and passes
 * both to GenerateVerificationResult. Each step also offers a matching quick task and emits the
 * same property or method path through ToCode.
 */
namespace Telerik.TestStudio.Translators.KendoUI.Window
{
    #region using declarations
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.TestingFramework.Controls.KendoUI;
    using Telerik.TestStudio.Translators.KendoUI.Common;
    using ArtOfTest.Common.Design;
    #endregion

    /// <summary>
    /// KendoUIWindowMaximizedVerificationDescriptor class
    /// </summary>
    [DataContract(Name = "KendoUIWindowMaximizedVerificationDescriptor")]
    [Serializable]
    public class KendoUIWindowMaximizedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region constructor
        /// <summary>
        /// state is the window's maximized flag at record time.
        /// </summary>
        public KendoUIWindowMaximizedVerificationDescriptor(Element kendoWindow, bool state)
            : base(kendoWindow)
        {
            // True gives Is and false gives IsNot; Verify converts this back into a boolean.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
        }
        public KendoUIWindowMaximizedVerificationDescriptor()
        { }

        #endregion
        #region overrides
        /// <summary>
        /// Gets a description of the verification
        /// </summary>
        protected override string Description
        {
            get
            {
                // Return only the name when the step extracts the value into a data-bind variable
                if (StepType == AutomationDescriptorType.Extraction) return "Window state";

                // With IsNot, the text reads "Window is not Maximixed".
                return
                    string.Format("Window {0} Maximixed",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
        /// <summary>
        /// Get failure message
        /// </summary>
        protected override string FailureMessage
        {
            get { return "IsWindowMaximized verification failed"; }
        }
        /// <summary>
        /// Gets quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task is offered, and it recreates this check from the window's current
            // state.
            return new KendoUIQuickTask[1] { new IsMaximizedQuickTask() };
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationResult.ExtractData"/>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key IsWindowMaximized must match the one read in Verify.
            dataStore.Add("IsWindowMaximized", ControlElement.As<KendoWindow>().IsWindowMaximized);
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.Verify"/>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var value = dataStore.GetValue<bool>("IsWindowMaximized");
            // For example, a step recorded with state false has expected false. If the window is
            // now maximized, value is true, so the two differ.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(value, expected);
        }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            // The generated code checks the KendoWindow.IsWindowMaximized property.
            ToCode(typeof(KendoWindow), "IsWindowMaximized");
        }
        #endregion
    }

    /// <summary>
    /// KendoUIWindowMinimizedVerificationDescriptor class
    /// </summary>
    [DataContract(Name = "KendoUIWindowMinimizedVerificationDescriptor")]
    [Serializable]
    public class KendoUIWindowMinimizedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region constructor
        /// <summary>
        /// state is the window's minimized flag at record time.
        /// </summary>
        public KendoUIWindowMinimizedVerificationDescriptor(Element kendoWindow, bool state)
            : base(kendoWindow)
        {

            // True gives Is and false gives IsNot.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
        }
        public KendoUIWindowMinimizedVerificationDescriptor()
        { }

        #endregion
        #region overrides
        /// <summary>
        /// Get failure message
        /// </summary>
        protected override string FailureMessage
        {
            get { return "WindowMinimized verification failed"; }
        }

        /// <summary>
        /// Gets a description of the verification
        /// </summary>
        protected override string Description
        {
            get
            {
                // Return only the name when the step extracts the value into a data-bind variable
                if (StepType == AutomationDescriptorType.Extraction) return "Window state";

                // With Is, the text reads "Window is Minimized".
                return
                    string.Format("Window {0} Minimized",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
        /// <summary>
        /// Gets quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task is offered, and it recreates this check from the window's current
            // state.
            return new KendoUIQuickTask[1] { new IsMinimizedQuickTask() };
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationResult.ExtractData"/>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key IsWindowMinimized must match the one read in Verify.
            dataStore.Add("IsWindowMinimized", ControlElement.As<KendoWindow>().IsWindowMinimized);
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.Verify"/>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var value = dataStore.GetValue<bool>("IsWindowMinimized");
            // Is gives true, so a minimized window passes and a window in any other state gives a
            // mismatch.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(value, expected);
        }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            // The generated code checks the KendoWindow.IsWindowMinimized property.
            ToCode(typeof(KendoWindow), "IsWindowMinimized");
        }
        #endregion
    }

    /// <summary>
    /// KendoUIWindowModalVerificationDescriptor class
    /// </summary>
    [DataContract(Name = "KendoUIWindowModalVerificationDescriptor")]
    [Serializable]
    public class KendoUIWindowModalVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region constructor
        /// <summary>
        /// state is the window's modal flag at record time.
        /// </summary>
        public KendoUIWindowModalVerificationDescriptor(Element kendoWindow, bool state)
            : base(kendoWindow)
        {
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Records that ControlName refers to a KendoWindow.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
        }
        public KendoUIWindowModalVerificationDescriptor()
        { }

        #endregion

        #region overrides
        /// <summary>
        /// Gets a description of the verification
        /// </summary>
        protected override string Description
        {
            get
            {
                // Return only the name when the step extracts the value into a data-bind variable
                if (StepType == AutomationDescriptorType.Extraction) return "Window state";

                return
                    string.Format("Window {0} Modal",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
        /// <summary>
        /// Get failure message
        /// </summary>
        protected override string FailureMessage
        {
            get { return "IsWindowModal verification failed"; }
        }
        /// <summary>
        /// Gets quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task is offered, and it recreates this check from the window's current
            // state.
            return new KendoUIQuickTask[1] { new IsModalQuickTask() };
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationResult.ExtractData"/>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Modality is read through the IsWindowModal() method, not a property. The key IsModal
            // differs from the method name, but it must match the one read in Verify.
            dataStore.Add("IsModal", ControlElement.As<KendoWindow>().IsWindowModal());
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.Verify"/>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var value = dataStore.GetValue<bool>("IsModal");
            // Is gives true. For example, with IsNot on a modal window, value is true and expected
            // is false, so the two differ.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(value, expected);
        }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            // The parentheses are part of the path because IsWindowModal is a method, so the
            // generated code calls it instead of reading a property.
            ToCode(typeof(KendoWindow), "IsWindowModal()");
        }
        #endregion
    }
}
