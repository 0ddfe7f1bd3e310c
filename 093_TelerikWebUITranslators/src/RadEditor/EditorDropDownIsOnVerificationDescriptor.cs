using System;
using System.Xml.Serialization;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX 
    /// <b>RadEditor</b> HtmlControl to be used during an IsOrIsNot verification action.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="EditorDropDownIsOnVerificationDescriptor")]
    public class EditorDropDownIsOnVerificationDescriptor
    : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        // Empty constructor is needed for serialization; do not delete.
        public EditorDropDownIsOnVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="radEditorDropDown">The editor drop down element.</param>
        /// <param name="expected">The expected on state.</param>
        public EditorDropDownIsOnVerificationDescriptor(Element radEditorDropDown, bool expected)
          : base("RadEditorDropDown", radEditorDropDown)
        {
            // The expected on state is stored only as Is or IsNot; no separate field keeps it.
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Registers the drop down control type so that As can wrap the element in Description
            // and Verify.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorDropDownHtmlControl));
        }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // The description reads the live control to get the command name, so it needs a
                // resolvable element.
                RadEditorDropDownHtmlControl dropDown =
                  this.ControlElement.As<RadEditorDropDownHtmlControl>();
                return string.Format(CultureInfo.CurrentCulture, "{0} {1} On.",
                    dropDown.CommandName, ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Verify routine.
        /// </summary>
        /// <param name="targetBrowser">The target browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadEditorDropDownHtmlControl dropDown =
              this.ControlElement.As<RadEditorDropDownHtmlControl>();
            bool childTextIsOn = dropDown.IsOn;
            bool expectedIsOn =
              (IsOrIsNot == SimpleBooleanLogic.Is);
            // A single comparison of the booleans covers both Is and IsNot.
            if (childTextIsOn != expectedIsOn)
            {
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this,
                  "EditorDropDown IsOn verification failed", expectedIsOn.ToString(),
                  childTextIsOn.ToString());
            }
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = String.Format(CultureInfo.CurrentCulture,
              "EditorDropDown IsOn verification failed");
            // The emitted code checks the "IsOn" property against the Is flag.
            ToCode(message, typeof(RadEditorDropDownHtmlControl), "IsOn",
              IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns>The quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorDropDownIsOnQuickTask() };
        }
    }
}
