using System;
using System.CodeDom;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.Common
{
    /// <summary>
    /// Verification description for RadControls' verifications. It serves 
    /// as the first lever for verification derivation from this point.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadControlVerificationDescriptor")]
    public abstract class RadControlVerificationDescriptor :
        VerificationDescriptor, IQuickTasks, ISync
    {
       #region Fields (2)
 
         string controlName;
 
        string prefix;

        #endregion Fields

        #region Constructors (3)

        /// <summary>
        /// Protected constructor with target custom prefix.
        /// </summary>
        /// <param name="target">The custom prefix for the target.</param>
        /// <param name="element">The element.</param>
        protected RadControlVerificationDescriptor(string target, Element element)
            : this(element)
        {
            // this(element) has already registered the element under the namespace-derived
            // ControlName. target changes only the display prefix, not the Targets key.
            prefix = target;
        } 

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="element">The control Element.</param>
        protected RadControlVerificationDescriptor(Element element)
        {
            // Takes the fifth segment of the full type name, e.g.
            // Telerik.Web.UI.Translators.RadUpload.FileExtensionsVerificationDescriptor →
            // "RadUpload". ControlElement later looks the element up under this same key.
            controlName = (this).GetType().FullName.Split('.')[4];
            Targets.Add(controlName, element);
        }

        /// <summary>
        /// Base constructor
        /// </summary>
        protected RadControlVerificationDescriptor()
            : base()
        {
        }

        #endregion Constructors

        #region Properties (4)

        /// <summary>
        /// Gets the description of the wait verification.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // Synchronization steps show the wait prefix in parentheses after the control
                // prefix. Verifications read e.g. "RadUpload: The list of allowed extensions is
                // .jpg".
                string prefix = StepType == AutomationDescriptorType.Wait ? " (" + GetDescriptionPrefix() + ")" : string.Empty;
                return CustomPrefix + prefix + ": " + Description;
            }
        }


        /// <summary>
        /// Gets or sets the custom prefix, if any. If not set, the value of this 
        /// property equals to its base class name.
        /// </summary>
        [Browsable(false)]
        public string CustomPrefix
        {
            get
            {
                // Falls back to ControlName and caches it, so later changes to ControlName no
                // longer affect the prefix.
                if (string.IsNullOrEmpty(prefix))
                {
                    prefix = ControlName;
                }
                return prefix;
            }
            set
            {
                prefix = value;
            }
        }

        /// <summary>
        /// Holds the name of the targeted control. By default it is
        /// taken from the namespace of the descriptor type.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public string ControlName
        {
            get
            {
                // Parameterless construction leaves the name unset, so it is derived lazily here
                // in the same way as in the constructor. A deserialized value takes precedence.
                if (string.IsNullOrEmpty(controlName))
                {
                    controlName = (this).GetType().FullName.Split('.')[4];
                }
                return controlName;
            }
            set
            {
                controlName = value;
            }
        }

        /// <summary>
        /// Gets the Element belonging to the targeted control.
        /// </summary>
        protected Element ControlElement
        {
            get
            {
                // Returns null when nothing was registered under ControlName, e.g. after
                // parameterless construction.
                if (!Targets.ContainsKey(ControlName))
                {
                    return null;
                }
                else
                {
                    return Targets[ControlName];
                }
            }
            set
            {
                // Replaces any existing entry so that the key maps to at most one element.
                if (Targets.ContainsKey(ControlName))
                {
                    Targets.Remove(ControlName);
                }
                Targets.Add(ControlName, value);
            }
        }

        #endregion Properties

        #region Methods (4)

        // Public Methods (4) 

        /// <summary>
        /// Gets the RadControl name for a particular verification descriptor.
        /// </summary>
        public static string GetControlName(Type descriptorType)
        {
            // descriptorType needs a public parameterless constructor, or Activator throws
            // MissingMethodException. It must also derive from IsOrIsNotVerificationDescriptor, or
            // the cast yields null and the next line throws.
            IsOrIsNotVerificationDescriptor descriptor = Activator.CreateInstance(descriptorType) as IsOrIsNotVerificationDescriptor;

            return descriptor.ControlName;
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns>The quick tasks for the control.</returns>
        public abstract IQuickTask[] GetQuickTasks();

        /// <summary>
        /// Waits for the object.
        /// </summary>
        /// <param name="activeBrowser">The browser.</param>
        public void Wait(Browser activeBrowser)
        {
            // Required by ISync. It delegates to the framework's PerformWait.
            PerformWait(activeBrowser);
        }

        /// <summary>
        /// Gets the code representation of this verification descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Adds only the description as a comment. Subclasses call this first and then emit
            // their assertion or wait.
            TestMethod.Statements.Add(new CodeCommentStatement(FriendlyDescription));
        }

        #endregion Methods

        #region Abstracts (1)

        // Methods (1) 

        /// <summary>
        /// Gets the description to be used for each RadControl verification.
        /// </summary>
        protected abstract string Description { get; }

        #endregion
    }
}
