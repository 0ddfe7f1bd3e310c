/*
 * Base class for recorded actions on a control. It keeps the control element in Targets under a
 * key built from the action type's namespace, or under a custom prefix. It also builds the step
 * description from the control name, the id taken from the element's find expression, and the
 * subclass's Description. Subclasses call base.ToCode so the description comment comes before
 * their generated call.
 */
#region

using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using HtmlControl = Telerik.WebAii.Design.Translators.Html.Common.RadControlAction;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    [Serializable]
    [DataContract(Name = "RadControlAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.Common")]
    public abstract class RadControlAction : HtmlActionDescriptor
    {
        #region Fileds

        private string controlName;
        private string controlId;

        #endregion
        #region Ctor

        /// <summary>
        /// Here the caller's target string becomes the key, and ControlName returns it in place of
        /// the derived name.
        /// </summary>
        protected RadControlAction(string target, Element element)
            : base(target, element)
        {
            this.CustomPrefix = target;
        }

        /// <summary>
        /// Example: for a type in the namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload,
        /// the key is "RadAsyncUpload".
        /// </summary>
        protected RadControlAction(Element element)
        {
            controlName = RadControlLocator.GetControlNamespaceName(GetType());
            base.Targets.Add(controlName, element);
        }

        protected RadControlAction()
        {
        }

        #endregion

        #region Properties

        protected abstract string Description { get; }

        public override string FriendlyDescription
        {
            get
            {
                // Example: "RadAsyncUpload('RadUpload1'): upload file 0". When no id is found, the
                // quotes are empty.
                return ControlName + "('" + ControlID + "'): " + Description;
            }
        }

        [DataMember]
        protected string CustomPrefix { get; set; }

        protected string ControlName
        {
            get
            {
                // A custom prefix always takes precedence over the name derived from the type.
                if (!string.IsNullOrEmpty(CustomPrefix))
                    return CustomPrefix;
                // Computed once and cached on first use when the parameterless constructor left
                // the field null.
                return controlName ?? (controlName = RadControlLocator.GetControlNamespaceName(GetType()));
            }
            set { controlName = value; }
        }

        public override string PrimaryTargetKey
        {
            get
            {
                return ControlName;
            }
        }
        protected string ControlID
        {
            get
            {
                // Cached after the first lookup, so later changes to the find expression are
                // picked up only through NotifyElementNameChange.
                if (controlId == null)
                {
                    try
                    {
                        string findExpression = ElementDescriptors[ControlName].FindExpressionInfo.Expression;
                        // Example: "id=RadUpload1,tagname=div" splits into two parts, and the
                        // first becomes "RadUpload1".
                        string[] parts = findExpression.Split(',');
                        foreach (string part in parts)
                        {
                            if (part.Contains("id="))
                            {
                                controlId = part.Replace("id=", string.Empty);
                                return controlId;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A missing descriptor for the key leaves the id empty; other exceptions
                        // propagate.
                        if (ex.GetType().Equals(typeof(KeyNotFoundException)))
                        {
                            controlId = string.Empty;
                            return controlId;
                        }

                        throw ex;
                    }

                    // No part holds "id=", so the id stays empty and is not looked up again.
                    controlId = string.Empty;
                }

                return controlId;
            }
        }

        protected Element ControlElement
        {
            get
            {
                // Both branches give the same key, because ControlName already returns
                // CustomPrefix when it is set.
                string key = string.IsNullOrEmpty(CustomPrefix) ? ControlName : CustomPrefix;
                return string.IsNullOrEmpty(key) ? null : (Element)Targets[key];
            }
        }

        #endregion
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(base.CustomOrFriendlyDescription));
        }

        public override void NotifyElementNameChange(ElementDescriptor elementDescriptor)
        {
            if (elementDescriptor.Name == ControlName)
            {
                // When the control's element is renamed, the cached id is replaced with the
                // descriptor's friendly name.
                controlId = ElementDescriptors[ControlName].FindExpressionInfo.FriendlyName;
            }
        }
    }
}
