/*
 * Base for recorded RadControl actions. It keys the control's Element in Targets by a name and
 * resolves that element back through ControlElement. It also writes a readable step comment into
 * generated test code. The name is CustomPrefix when one was given and otherwise the namespace
 * segment of the concrete type, so lookup and description follow the same key.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

namespace Telerik.Web.UI.Translators.Common
{
    [Serializable]
    [DataContract(Name = "RadControlAction")]
    public abstract class RadControlAction : HtmlActionDescriptor
    {
        #region Fields (1)

        /// <summary>
        /// Cached control name. It stays null until the element constructor or ControlName's getter
        /// fills it in.
        /// </summary>
        string controlName;

        #endregion Fields 

        #region Constructors (3)

        protected RadControlAction(string target, Element element)
            : base(target, element)
        {
            CustomPrefix = target;
        }

        protected RadControlAction(Element element)
        {
            // Index 4 of the dotted full name is the namespace segment after
            // Telerik.Web.UI.Translators, e.g. "RadScheduler" for
            // Telerik.Web.UI.Translators.RadScheduler.AppointmentActionsDescriptor. A type nested
            // less deeply would throw IndexOutOfRangeException here.
            controlName = this.GetType().FullName.Split('.')[4];
            Targets.Add(controlName, element);
        }

        protected RadControlAction()
            : base()
        {
        }

        #endregion Constructors 

        #region Properties (4)

        public override string FriendlyDescription
        {
            get
            {
                return ControlName + ": " + Description;
            }
        }

        /// <summary>
        /// Gets or sets the custom prefix, if any. If not set, the value of this 
        /// property equals to its base class name.
        /// </summary>
        [DataMember]
        protected string CustomPrefix { get; set; }

        protected string ControlName
        {
            get
            {
                if (!string.IsNullOrEmpty(CustomPrefix))
                {
                    return CustomPrefix;
                }
                if (controlName == null)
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

        protected Element ControlElement
        {
            get
            {
                // ControlName already returns CustomPrefix when it is set, so both branches give
                // the same key. A key missing from Targets is left to the indexer.
                string actionPrefix = string.IsNullOrEmpty(CustomPrefix) ? ControlName : CustomPrefix;
                if (!string.IsNullOrEmpty(actionPrefix))
                {
                    return (Element)Targets[actionPrefix];
                }
                return null;
            }
        }

        #endregion

        #region Methods (1)

        public override void ToCode()
        {
            // Subclasses call this first, so the comment sits above the statements they add
            // afterwards.
            TestMethod.Statements.Add(new System.CodeDom.CodeCommentStatement(FriendlyDescription));
        }

        #endregion Methods

        #region Abstracts (1)

        // Properties (1) 


        /// <summary>
        /// Gets the default description.
        /// </summary>
        protected abstract string Description { get; }

        #endregion Abstracts
    }
}
