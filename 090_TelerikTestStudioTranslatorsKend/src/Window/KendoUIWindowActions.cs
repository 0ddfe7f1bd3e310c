/*
 * Defines three recordable Kendo window steps that close, maximize and restore a window.
 * TranslateCommand in KendoUIWindowTranslator creates them for clicks on the matching title-bar
 * icons. Each step is built on the window element, not on the icon. At run time, Execute acts on
 * the KendoWindow through the control API. ToCode emits a call to the method of the same name, so
 * Execute and ToCode must name the same operation.
 */
namespace Telerik.TestStudio.Translators.KendoUI.Window
{
    #region using declarations
    using System;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.TestingFramework.Controls.KendoUI;
    using Telerik.TestStudio.Translators.KendoUI.Common;
    using System.Runtime.Serialization;
    #endregion

    /// <summary>
    /// KendoWindowCloseAction class
    /// </summary>
    [DataContract(Name = "KendoWindowCloseAction")]
    [Serializable]
    public class KendoWindowCloseAction : KendoUIAction
    {
        /// <summary>
        /// The window element is the control the translator located, registered under the control
        /// name KendoWindow.
        /// </summary>
        public KendoWindowCloseAction(Element window)
            : base("KendoWindow", window)
        {
            // Records that ControlName refers to a KendoWindow, so the step is bound to that
            // control type.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
        }

        public KendoWindowCloseAction()
        { }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.AutomationBlock.Description"/>
        protected override string Description
        {
            get { return string.Format("Close button click ", new object[0]); }
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.Execute"/>
        public override void Execute(Browser browser)
        {
            // The window is closed by calling the control API on the wrapped element; the browser
            // argument is not used.
            var kendo = ControlElement.As<KendoWindow>();
            kendo.Close();
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            // The base implementation runs before the method call is emitted.
            base.ToCode();
            string methodName = string.Empty;
            methodName = "Close";

            // The generated code calls KendoWindow.Close() on the control named by ControlName.
            InvokeMethod(ControlName, typeof(KendoWindow), true, methodName);
        }
    }

    /// <summary>
    /// KendoWindowMaximizeAction class
    /// </summary>
    [DataContract(Name = "KendoWindowMaximizeAction")]
    [Serializable]
    public class KendoWindowMaximizeAction : KendoUIAction
    {
        /// <summary>
        /// This follows the close action, but its Execute and ToCode act through Maximize.
        /// </summary>
        public KendoWindowMaximizeAction(Element window)
            : base("KendoWindow", window)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
        }

        public KendoWindowMaximizeAction()
        { }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.AutomationBlock.Description"/>
        protected override string Description
        {
            get { return string.Format("Maximize button click ", new object[0]); }
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.Execute"/>
        public override void Execute(Browser browser)
        {
            var kendo = ControlElement.As<KendoWindow>();
            // The call goes to the window wrapper, not to a click on the icon, so replay does not
            // depend on where the icon sits.
            kendo.Maximize();
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            base.ToCode();
            string methodName = string.Empty;
            methodName = "Maximize";

            InvokeMethod(ControlName, typeof(KendoWindow), true, methodName);
        }
    }

    /// <summary>
    /// KendoWindowRestoreAction class
    /// </summary>
    [DataContract(Name = "KendoWindowRestoreAction")]
    [Serializable]
    public class KendoWindowRestoreAction : KendoUIAction
    {
        /// <summary>
        /// This follows the close action, but its Execute and ToCode act through Restore.
        /// </summary>
        public KendoWindowRestoreAction(Element window)
            : base("KendoWindow", window)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
        }

        public KendoWindowRestoreAction()
        { }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.AutomationBlock.Description"/>
        protected override string Description
        {
            get { return string.Format("Restore button click ", new object[0]); }
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.Execute"/>
        public override void Execute(Browser browser)
        {
            var kendo = ControlElement.As<KendoWindow>();
            kendo.Restore();
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            base.ToCode();
            string methodName = string.Empty;
            methodName= "Restore";

            // The method name passed here must match the one Execute calls, so the generated code
            // does the same thing as replay.
            InvokeMethod(ControlName, typeof(KendoWindow), true, methodName);
        }
    }
}
