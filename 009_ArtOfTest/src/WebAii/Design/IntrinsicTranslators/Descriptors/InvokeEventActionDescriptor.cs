/*
 * Describes a recorded step that fires a script event on one HTML element, either against a live
 * browser or as generated test code. The target element is stored under the key "invokeTarget",
 * and the constructor, PrimaryTargetKey, Execute, ToCode and FriendlyDescription all look it up by
 * that same literal, so the key must stay identical in each. The event type defaults to OnClick
 * and can be changed through EventType, which raises a property-changed notification.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Represents an invoke event action.
    /// </summary>
    [DataContract(Namespace = DescriptorConstants.WebAiiCanvasDataContractNamespaceString)]
    [Serializable]
    [SupportsImageCapture(true)]
    class InvokeEventActionDescriptor : HtmlActionDescriptor
    {
        /// <summary>
        /// Default event for steps built with the parameterless constructor; the two-argument
        /// constructor overwrites it.
        /// </summary>
        private ScriptEventType _eventType = ScriptEventType.OnClick;

        public InvokeEventActionDescriptor() : base() { }

        /// <summary>
        /// Initializes a new instance of <see cref="InvokeEventActionDescriptor"/> class.
        /// </summary>
        public InvokeEventActionDescriptor(
            Element target,
            ScriptEventType eventType)
            : base("invokeTarget", target)
        {
            _eventType = eventType;
        }

        /// <summary>
        /// Must return the same key that the constructor passed to the base class, or target
        /// lookups by primary key will miss the element.
        /// </summary>
        public override string PrimaryTargetKey
        {
            get
            {
                return "invokeTarget";
            }
        }

        #region Execute

        public override void Execute(Browser browser)
        {
            // The stored event type is used directly rather than through BindData, so this step's
            // event is not data-driven.
            browser.Actions.InvokeEvent((Element)Targets["invokeTarget"],
                _eventType);
        }

        #endregion

        #region ToCode

        /// <summary>
        /// Translates an instance of this action to C# code.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // Emits an InvokeEvent call on the target typed as its recorded HTML control type,
            // with the event type as the single argument.
            InvokeMethod("invokeTarget",
                ElementDescriptors["invokeTarget"].HtmlControlType,
                true,
                "InvokeEvent",
                GetProjectLanguage(),
                new object[] { _eventType });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the event to invoke.
        /// </summary>
        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "EventType")]
        [PrimaryProperty]
        [Description("The event type to invoke.")]
        public ScriptEventType EventType
        {
            get { return _eventType; }
            set
            {
                _eventType = value;
                OnPropertyChanged(DescriptorConstants.EventType);
            }
        }
        #endregion

        /// <summary>
        /// Gets a friendly description of the action.
        /// </summary>
        /// <returns>The friendly description</returns>
        public override string FriendlyDescription
        {
            get
            {
                // For example, an OnClick step on an element named "Submit" reads "Invoke
                // 'OnClick' event on 'Submit'".
                return string.Format("Invoke '{0}' event on '{1}'",
                    _eventType.ToString(),
                    ElementDescriptors["invokeTarget"].FindExpressionInfo.FriendlyName);
            }
        }
    }
}
