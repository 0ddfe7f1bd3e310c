namespace Telerik.TestStudio.Translators.Common.Descriptors.VerificationDescriptors
{
    using System;
    using System.CodeDom;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.CodeGeneration;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Represents a base class that encapsulates common functionality and 
    /// codegeneration of verification descriptor operations of methods
    /// like EnsureEqual and EnsureNoEqual
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class ComparerVerificationDescriptorBase : TranslatorVerificationDescriptorBase
    {
        /// <summary>
        /// Gets the method name that will execute on the control.
        /// </summary>
        protected abstract string MethodName { get; }

        #region Ctor

        protected ComparerVerificationDescriptorBase()
        {}

        protected ComparerVerificationDescriptorBase(Element element)
            : base(element)
        {}

        #endregion

        /// <summary>
        /// The comment always goes first. Standard verify calls the method directly, element verify
        /// wraps it in a wait, and any other step type leaves only the comment.
        /// </summary>
        protected void ToCodeMethod(Type controlType, params object[] args)
        {
            this.TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                var control = this.GenControlCodeExpression(false);

                this.InvokeMethod(control, true, MethodName, args);
            }
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                this.InvokeWaitMethod(
                    this.ControlName,
                    controlType,
                    this.Timeout,
                    this.CheckInterval,
                    MethodName,
                    args);
            }
        }
    }
}
