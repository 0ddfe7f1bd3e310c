/*
 * Verifies a RadUpload's FileExtensionsString against an expected string under the Is/IsNot
 * choice. Verify compares the two exactly as text and throws a VerificationException on failure.
 * ToCode emits the same comparison through the shared Is/IsNot code builder, with the expected
 * value written as a quoted literal.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadUpload
{
    [Serializable]
    [DataContract(Name = "FileExtensionsVerificationDescriptor")]
    public class FileExtensionsVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
#region Constructors (2)

        public FileExtensionsVerificationDescriptor()
            : base()
        {
        }

        public FileExtensionsVerificationDescriptor(Element upload, string value)
            : base(upload)
        {
            extensionsString = value;
            // No custom prefix is given, so ControlName and the prefix are both the namespace name
            // "RadUpload", which also keys the custom control type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadUploadHtmlControl));
        }

#endregion Constructors 

#region Properties (2)

        [Description("Returns the allowed extensions as string.")]
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataMember(Name = "Extensions")]
        public string Extensions
        {
            get
            {
                return extensionsString;
            }
            set
            {
                extensionsString = value;
                OnPropertyChanged("Extensions");
            }
        }

        string extensionsString;

        protected override string Description
        {
            get
            {
                // Example: IsNot with Extensions ".jpg" reads "The list of allowed extensions is
                // not .jpg".
                return string.Format("The list of allowed extensions {0} {1}",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", Extensions);
            }
        }

#endregion Properties 

#region Methods (3)

        public override void Verify(Browser targetBrowser)
        {
            RadUploadHtmlControl upload = ControlElement.As<RadUploadHtmlControl>();
            string extensions = upload.FileExtensionsString;
            string valueToValidate = Extensions;

            // An exact, case-sensitive string comparison, so the same extensions in another order
            // or case count as different.
            bool validated = IsOrIsNot == SimpleBooleanLogic.Is ?
                extensions == valueToValidate : extensions != valueToValidate;

            if (!validated)
            {
                string description = String.Format(
                    "upload verification failed",
                    Extensions);
                // The expected side is the string itself for Is, or "not " followed by it for
                // IsNot. The actual string is reported as read.
                string expectedValue = IsOrIsNot == SimpleBooleanLogic.Is ? Extensions.ToString() : "not " + Extensions;
                throw new VerificationException(targetBrowser, this, description, expectedValue, extensions);
            }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FileExtensionQuickTask() };
        }


        public override void ToCode()
        {
            string message = "upload verification failed";
            // Quotes and backslashes in Extensions are escaped into the literal, giving e.g.
            // FileExtensionsString == ".jpg" for Is, or != for IsNot.
            ToCode(message, typeof(RadUploadHtmlControl), "FileExtensionsString", Extensions, IsOrIsNot == SimpleBooleanLogic.Is);
        }
#endregion Methods 
    }
}
