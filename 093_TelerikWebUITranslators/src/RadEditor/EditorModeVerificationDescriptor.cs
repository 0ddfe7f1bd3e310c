/*
 * Checks that a RadEditor is, or is not, in a given mode, either against the live control or
 * through generated test code. The expected mode comes from the constructor or from the serialized
 * CurrentMode property. Verify reads the control's Mode and compares it with the expected mode
 * under the Is/IsNot setting.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;

    [Serializable]
    [DataContract(Name="EditorModeVerificationDescriptor")]
    public class EditorModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private RadEditorMode currentMode;

        public EditorModeVerificationDescriptor(Element radEditor, RadEditorMode mode) : base(radEditor)
        {
            this.currentMode = mode;
            // Registers the editor control type under the step's control name, so generated code
            // treats the target as a RadEditorHtmlControl.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl));
        }

        public EditorModeVerificationDescriptor() {}

        [Category("Behavior")]
        [DataMember(Name="CurrentMode")]
        [DataDriven, Description("The RadEditor mode to verify.")]
        public RadEditorMode CurrentMode
        {
            get { return currentMode; }
            set
            {
                currentMode = value;
                OnPropertyChanged("CurrentMode");
            }
        }

        protected override string Description
        {
            get { return string.Format("editor mode is '{0}'.", CurrentMode); }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadEditorHtmlControl radEditor = this.ControlElement.As<RadEditorHtmlControl>();
            RadEditorMode mode = radEditor.Mode;
            // Fails when the equality result differs from the wanted outcome: under Is a mismatch
            // fails, and under IsNot a match fails. For example, equal modes with IsNot give true
            // != false, so the step throws.
            if ((mode == CurrentMode) != (IsOrIsNot == SimpleBooleanLogic.Is))
            {
                throw new VerificationException(targetBrowser, this, "Verification Failed", CurrentMode.ToString(), mode.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // Binds the RadEditorMode type itself, so the emitted code can refer to the enum when
            // it passes the expected mode.
            object modeClass = this.BindClassCode(typeof(RadEditorMode));
            ToCode(typeof(RadEditorHtmlControl), "Mode", modeClass);
        }
    }
}
