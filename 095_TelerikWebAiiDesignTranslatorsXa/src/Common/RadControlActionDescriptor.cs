/*
 * Base for recorded actions on XAML controls. It keeps a control key that names the single target
 * in the Targets map, prefixes the friendly description with that key, and supplies helpers that
 * emit test code. Subclasses provide Description, call the keyed constructor when recording, and
 * from ToCode call ToCodeTargetClick or ToCodeTargetInvokeMethod. Each helper adds a comment with
 * the step's description, followed by one call on the target reference.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Controls.Xaml;
using System.CodeDom;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    [Serializable]
    [DataContract(Name = "RadControlActionDescriptor")]
    public abstract class RadControlActionDescriptor : XamlActionDescriptor
    {
        /// <summary>
        /// Control key such as "radsplitbutton"; it names the target in Targets and
        /// TargetsCustomControlTypes and also serves as the primary target key.
        /// </summary>
        private string key;

        #region Constructors
        protected RadControlActionDescriptor()
        {
            // Parameterless path: no target is registered, and the key is derived from the
            // concrete type via XamlTranslatorHelper.
            key = XamlTranslatorHelper.GetControlNamespaceName(GetType());
        }
        protected RadControlActionDescriptor(string key, Type controlType, IFrameworkElement target)
            : base(key, target)
        {
            this.key = key;
            // The same key string is passed to the base with the target and also maps to the
            // helper's control type here, so subclasses must use one key for both roles.
            TargetsCustomControlTypes.Add(key, XamlTranslatorHelper.GetControlType(controlType));
        }
        #endregion

        public override string FriendlyDescription
        {
            // Example: a split-button toggle recorded as Open gives "radsplitbutton: drop down
            // 'open' action.".
            get { return ControlKey + ": " + Description; }
        }

        protected abstract string Description { get; }

        public override string PrimaryTargetKey
        {
            get { return ControlKey; }
        }

        #region Inherited Members
        /// <summary>
        /// Marked as a data member, so the key is part of the descriptor's data contract.
        /// </summary>
        [DataMember]
        protected string ControlKey
        {
            get { return key; }
            set { key = value; }
        }

        protected ArtOfTest.WebAii.Silverlight.FrameworkElement ControlElement
        {
            get
            {
                // Looks up the entry stored under ControlKey and casts it; the setter adds a new
                // entry under that key.
                return (ArtOfTest.WebAii.Silverlight.FrameworkElement)Targets[ControlKey];
            }
            set
            {
                Targets.Add(ControlKey, value);
            }
        }
        #endregion

        #region Handling DataBound
        /// <summary>
        /// When the property is data bound, this returns the data statement for the current
        /// generation mode and project language; otherwise it returns a literal of value.
        /// </summary>
        protected CodeExpression BindDataExpression(string propertyName, object value)
        {
            if (IsDataBound(propertyName))
            {
                DataBound db = BindDataCode(propertyName) as DataBound;
                return db.GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                return new CodePrimitiveExpression(value);
            }
        }
        #endregion

        #region Code Generation
        protected void ToCodeTargetClick()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            // For example, with key radsplitbutton this emits the description comment, then a call
            // of User.Click() on that element's reference.
            CodeExpression targetReference = CreateElementReference(ControlKey);
            CodePropertyReferenceExpression userProp = new CodePropertyReferenceExpression(targetReference, "User");
            CodeMethodInvokeExpression click = new CodeMethodInvokeExpression(userProp, "Click");
            TestMethod.Statements.Add(click);
        }

        protected void ToCodeTargetInvokeMethod(string methodName)
        {
            // Shorthand for a call with no arguments, as used for ToggleDropDown.
            ToCodeTargetInvokeMethod(methodName, new object[] { });
        }
        protected void ToCodeTargetInvokeMethod(string methodName, params object[] args)
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeExpression targetReference = CreateElementReference(ControlKey);
            CodeExpression[] parameters = new CodeExpression[args.Length];
            // Each argument becomes a CodeExpression. An expression that is already built is kept
            // as is, a string or primitive becomes a literal, and an enum becomes a field
            // reference on its type, for example OpenCloseActionType.Open.
            for (int et = 0; et < args.Length; et++)
            {
                if (args[et] is CodeExpression)
                {
                    parameters[et] = args[et] as CodeExpression;
                }
                else
                {
                    Type argType = args[et].GetType();
                    if (argType == typeof(string) || argType.IsPrimitive)
                    {
                        parameters[et] = new CodePrimitiveExpression(args[et]);
                    }
                    else if (argType.IsEnum)
                    {
                        parameters[et] = new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(argType), args[et].ToString());
                    }
                }
            }
            // Arguments keep their order, so parameters[i] is the i-th argument of the generated
            // call.
            CodeMethodInvokeExpression method = new CodeMethodInvokeExpression(targetReference, methodName, parameters);
            TestMethod.Statements.Add(method);
        }
        #endregion
    }
}
