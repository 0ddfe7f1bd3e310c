using System;
using System.CodeDom;
using System.Drawing.Design;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.Common;

using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    /// <summary>
    /// Abstract class for verifcation types which have methods with NumberCompareType argument.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadControlComparerVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.Common")]
    public abstract class RadControlComparerVerificationDescriptor : RadControlVerificationDescriptor
    {
        #region Properties

        /// <summary>
        /// Returns the name of the method to invoke.
        /// </summary>
        protected abstract string MethodName { get; }

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// Constructs the object using the target and Element.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="element"></param>
        protected RadControlComparerVerificationDescriptor(string target, Element element)
            : base(target, element)
        { }

        /// <summary>
        /// Constructs the object using the element.
        /// </summary>
        /// <param name="element"></param>
        protected RadControlComparerVerificationDescriptor(Element element)
            : base(element)
        { }

        /// <summary>
        /// Constructs the object using the target.
        /// </summary>
        /// <param name="target"></param>
        protected RadControlComparerVerificationDescriptor(string target)
            : base(target)
        { }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        protected RadControlComparerVerificationDescriptor()
        { }

        #endregion //Constructor

        #region Methods

        #region Code generation

        /// <summary>
        /// Generates code for upload properties.
        /// </summary>
        /// <param name="controlType">Type of Upload the descriptor targets.</param>
        /// <param name="args">Method arguments.</param>
        ///<seealso cref="Telerik.WebAii.Design.Translators.Html.Common"/>
        ///<seealso cref="Telerik.WebAii.Controls.Html"/>
        protected void ToCodeMethod(Type controlType, object[] args)
        {
            // The step's description is written as a comment first, so it comes before the assert
            // or wait call in the generated test.
            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            CodeExpression expr = null;
            // Any step type other than Verification or Wait gets only the comment line.
            if (StepType == AutomationDescriptorType.Verification)
            {
                // For a verification step the call is made on the control expression itself, not
                // wrapped in Assert, so the method named by MethodName must do its own failing.
                expr = GenControlCodeExpression(false);

                // The arguments are whatever the subclass passed in; with the number comparer they
                // are the property name, the bound value and the compare type.
                InvokeMethod(expr, true, MethodName, args);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                // A wait step passes the same method name and arguments to the wait helper, which
                // polls the call until Timeout.
                InvokeWaitMethod(this.ControlName, controlType, this.Timeout, this.CheckInterval, MethodName, args);
            }

        } 

        #endregion 

        #endregion //Methods
    }
}
