namespace Telerik.TestStudio.Translators.Common.Descriptors
{
    using System;
    using System.CodeDom;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Represents a base class that encapsulates common functionality and 
    /// codegeneration of action descriptor operations
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class TranslatorActionDescriptorBase : HtmlActionDescriptor
    {
        /// <summary>
        /// Gets the description of the descriptor.
        /// </summary>
        protected abstract string Description { get; }

        /// <summary>
        /// Gets the name of the control.
        /// </summary>
        protected abstract string ControlName { get; }

        #region Ctor
        protected TranslatorActionDescriptorBase()
        { }

        protected TranslatorActionDescriptorBase(Element element)
            : base(element)
        { }

        protected TranslatorActionDescriptorBase(string name, Element target)
            : base(name, target)
        { }

        #endregion

        #region Override Properties

        /// <summary>
        /// Gets the friendly description of the descriptor.
        /// </summary>
        public override string FriendlyDescription
        {
            // The control name comes first, so descriptions read like "<control> <action>".
            get
            {
                return ControlName + " " + Description;
            }
        }

        /// <summary>
        /// Gets a value that returns a key into the Targets dictionary for the
        /// single action in this descriptor. If this is set to null or an empty string or an key
        /// that does not exist in the targets list, this descriptor is not highlighted.
        /// </summary>
        public override string PrimaryTargetKey
        {
            // The key equals ControlName, so the step highlights whatever target is stored under
            // the control name.
            get
            {
                return ControlName;
            }
        }
        #endregion

        /// <summary>
        /// Returns null when ControlName is empty or has no entry in Targets. The cast assumes the
        /// stored target is an Element.
        /// </summary>
        protected Element ControlElement
        {
            get
            {
                if (string.IsNullOrEmpty(ControlName))
                    return null;

                ITargetElement element;
                if (!Targets.TryGetValue(ControlName, out element))
                    return null;

                return (Element)element;
            }
        }

        /// <summary>
        /// Action steps emit only a comment holding the description. Subclasses add the real
        /// statements.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
        }
    }
}
