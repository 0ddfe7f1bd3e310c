/*
 * Records opening a Silverlight date picker's calendar popup, replays it through
 * IDatePicker.OpenCalendarPopup, and emits a matching call in generated test code. Both paths pass
 * the step's SimulateRealUser value.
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
	public class DatePickerPopupCalendarActionDescriptor : XamlActionDescriptor
	{
		#region Constructors
        public DatePickerPopupCalendarActionDescriptor()
        {
        }

        public DatePickerPopupCalendarActionDescriptor(FrameworkElement picker) : base(picker)
        {
        }

		#endregion
		
		#region Properties
        public override string FriendlyDescription
        {
            // For a picker named dp1, this gives "Open dp1's picker calendar".
            get { return string.Format("Open {0}'s picker calendar", ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName); }
        }
		#endregion
		
		#region Methods

        /// <summary>
        /// Casts the step's own primary target to IDatePicker at replay time; the hostApp argument
        /// is not used.
        /// </summary>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
        {
            ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<IDatePicker>().OpenCalendarPopup(SimulateRealUser);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeMethodReferenceExpression method = new CodeMethodReferenceExpression(CreateElementReference("target"), "OpenCalendarPopup");
            // The SimulateRealUser value at generation time is written into the code as a literal
            // true or false.
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(method, new CodeExpression[] { new CodePrimitiveExpression(SimulateRealUser) }));
        }
		#endregion
	}
}
