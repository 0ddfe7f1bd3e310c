/*
 * Base for the Kendo UI action descriptors. It resolves the control name under which the target
 * element is stored and builds the friendly description from that name plus each subclass's
 * Description. It also writes that description as a comment into generated code; subclasses call
 * base.ToCode before emitting their own statements, so the comment comes first. ControlID parses
 * an id out of the target's find expression on first use and caches it, including an empty result.
 */
using System;
using System.CodeDom;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    [Serializable]
    [DataContract(Name = "KendoUIAction")]
    public abstract class KendoUIAction : HtmlActionDescriptor
    {
        private string controlName;
        private string controlId;

        /// <summary>
        /// Suffix appended to ControlName in FriendlyDescription; the calendar actions start theirs
        /// with ": ".
        /// </summary>
        protected abstract string Description { get; }

        /// <summary>
        /// Stores the target key as CustomPrefix, which then takes priority in ControlName.
        /// </summary>
        protected KendoUIAction(string target, Element element) : base(target,element)
        {
            CustomPrefix = target;
        }

        protected KendoUIAction(Element element)
        {
            // Derives the name from the action's namespace and registers the element under it in
            // Targets.
            controlName = KendoUILocator.GetControlNamespaceName(GetType());
            Targets.Add(controlName, element);
        }

        protected KendoUIAction()
        {
        }

        public override string FriendlyDescription
        {
            get { return ControlName + Description; }
        }

        /// <summary>
        /// Part of the data contract, so it is serialized with the action.
        /// </summary>
        [DataMember] protected string CustomPrefix { get; set; }

        protected string ControlName
        {
            get
            {
                // A non-empty CustomPrefix wins; otherwise the namespace-derived name is computed
                // once and cached in controlName.
                if (!string.IsNullOrEmpty(CustomPrefix))
                    return CustomPrefix;

                return controlName ?? (controlName = KendoUILocator.GetControlNamespaceName(GetType()));
            }
            set { controlName = value; }
        }

        public override string PrimaryTargetKey
        {
            get { return ControlName; }
        }

        protected string ControlID
        {
            get
            {
                // Null means not yet computed. Once the id is found or set to empty, this getter
                // never recomputes it; only NotifyElementNameChange replaces it.
                if (controlId == null)
                {
                    try
                    {
                        var findExpression = ElementDescriptors[ControlName].FindExpressionInfo.Expression;

                        // The expression is split on commas, and the first piece containing "id="
                        // has every "id=" removed, so "tagname=div,id=cal1" gives "cal1".
                        var splittedExpression = findExpression.Split(',');

                        for (var i = 0; i < splittedExpression.Length; i++)
                        {
                            if (splittedExpression[i].Contains("id="))
                            {
                                controlId = splittedExpression[i].Replace("id=", string.Empty);
                                return controlId;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only a missing ControlName key in ElementDescriptors counts as "no id";
                        // any other exception propagates.
                        if (e.GetType().Equals(typeof(System.Collections.Generic.KeyNotFoundException)))
                        {
                            controlId = string.Empty;
                            return controlId;
                        }
                        throw;
                    }

                    // No piece contained "id=", so an empty id is cached.
                    controlId = string.Empty;
                }
                return controlId;
            }
        }

        protected Element ControlElement
        {
            get
            {
                var controlNameOrCustomPrefix = string.IsNullOrEmpty(CustomPrefix) ? ControlName : CustomPrefix;
                if (!string.IsNullOrEmpty(controlNameOrCustomPrefix))
                    return (Element)Targets[controlNameOrCustomPrefix];

                // Returns null only when no name is available; otherwise the Targets entry is cast
                // to Element.
                return null;
            }
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
        }

        public override void NotifyElementNameChange(ElementDescriptor elementDescriptor)
        {
            if (elementDescriptor.Name == ControlName)
            {
                // When the matching element is renamed, the cached id is replaced by the find
                // expression's friendly name.
                controlId = ElementDescriptors[ControlName].FindExpressionInfo.FriendlyName;
            }
        }
    }
}
