/*
 * Records opening a Silverlight combo box's drop-down, replays it through IComboBox.OpenDropDown,
 * and writes the same call into test code. Both paths pass the current SimulateRealUser value, so
 * replay and generated code behave alike.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.CodeDom;
using Attribute=System.Attribute;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
	[System.Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
	public class ComboBoxOpenDropDownActionDescriptor : XamlActionDescriptor
	{
		#region Constructors
        public ComboBoxOpenDropDownActionDescriptor()
        {
        }
        
        public ComboBoxOpenDropDownActionDescriptor(FrameworkElement element):base(element)
        {
        }
		#endregion
		
		#region Properties
        public override string FriendlyDescription
        {
            get { return string.Format("Open '{0}' drop down.", ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName); }
        }
		#endregion
		
		#region Methods
		/// <summary>
		/// SimulateRealUser is inherited and can be set here, unlike the calendar steps, which fix
		/// it at true.
		/// </summary>
		public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
        {
            ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<IComboBox>().OpenDropDown(SimulateRealUser);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeMethodReferenceExpression method = new CodeMethodReferenceExpression(CreateElementReference(PrimaryTargetKey), "OpenDropDown");
            // Generates a call such as comboBox1.OpenDropDown(true), placed after a comment that
            // holds the description.
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(method, new CodeExpression[]{new CodePrimitiveExpression(SimulateRealUser)}));
        }
		#endregion
	}
}
