using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    /// <summary>
    /// Scrolls a control's virtualizing panel to a vertical offset (the panel's SetVerticalOffset), so
    /// that the items there are created and can be found; the action the virtualizing panel translators
    /// offer.
    /// </summary>
    [DataContract(Name = "ScrollToOffsetActionDescriptor")]
    [Serializable]
    public class ScrollToOffsetActionDescriptor : ArtOfTest.WebAii.Design.Extensibility.XamlActionDescriptor
    {
        private double offset;

        public ScrollToOffsetActionDescriptor()
        {
        }

        public ScrollToOffsetActionDescriptor(FrameworkElement target, double offset)
            : base(target)
        {
            this.offset = offset;
        }

        [Category("Behavior"), Description("The vertical offset the panel is scrolled to."), DataMember(Name = "Offset")]
        [PrimaryProperty]
        public double Offset
        {
            get { return offset; }
            set
            {
                offset = value;
                OnPropertyChanged("Offset");
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                return string.Format("Scroll {0} to the vertical offset '{1}'", PrimaryTarget.FindExpressionInfo.FriendlyName, Offset);
            }
        }

        public override void Execute(IApplication hostApp)
        {
            ((FrameworkElement)Targets[PrimaryTargetKey]).CastAs<IVirtualizingStackPanel>().SetVerticalOffset(Offset);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeMethodInvokeExpression panel = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(
                CreateElementReference(PrimaryTargetKey), "CastAs", new CodeTypeReference(typeof(IVirtualizingStackPanel))));
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(panel, "SetVerticalOffset", new CodePrimitiveExpression(Offset)));
        }
    }
}
