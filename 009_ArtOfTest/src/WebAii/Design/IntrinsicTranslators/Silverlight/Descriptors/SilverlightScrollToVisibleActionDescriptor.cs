using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// SilverlightScrollToVisibleActionDescriptor
    /// </summary>
    [DataContract(Namespace = Consts.WAA_SERIALIZATION_NAMESPACE)]
    [Serializable]
    public class SilverlightScrollToVisibleActionDescriptor : Extensibility.XamlActionDescriptor
    {
        /// <summary>
        /// The parameterless constructor leaves this at the enum's default value.
        /// </summary>
        ScrollToVisibleType _scrollType;

        /// <summary>
        /// Creates instance of a SilverlightScrollToVisibleActionDescriptor.
        /// </summary>
        public SilverlightScrollToVisibleActionDescriptor()
        {
        }

        /// <summary>
        /// Creates instance of a ScrollToVisibleActionDescriptor.
        /// </summary>
        /// <param name="target">The target element.</param>
        public SilverlightScrollToVisibleActionDescriptor(FrameworkElement target) : this(target, ScrollToVisibleType.ElementTopAtWindowTop)
        {
        }

        /// <summary>
        /// Creates instance of a ScrollToVisibleActionDescriptor.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="scrollType"></param>
        public SilverlightScrollToVisibleActionDescriptor(FrameworkElement target, ScrollToVisibleType scrollType)
            : base(target)
        {
            _scrollType = scrollType;
        }

        /// <summary>
        /// Gets the friendly description.
        /// </summary>
        /// <value>The friendly description.</value>
        public override string FriendlyDescription
        {
            get
            {
                string val = string.Empty;

                // Any value other than top or bottom is described as "center".
                switch (_scrollType)
                {
                    case ScrollToVisibleType.ElementTopAtWindowTop:
                        val = "top";
                        break;
                    case ScrollToVisibleType.ElementBottomAtWindowBottom:
                        val = "bottom";
                        break;
                    default:
                        val = "center";
                        break;
                }
                return string.Format("Scroll {0} to the {1} of the window", PrimaryTarget.FindExpressionInfo.FriendlyName, val);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether should simulate real user.
        /// </summary>
        /// <value><c>true</c> if should simulate real user; otherwise, <c>false</c>.</value>
        [Browsable(false),
        DataMember(Name = "SimulateRealUser", IsRequired = false)
        ]
        public override bool SimulateRealUser
        {
            get
            {
                // Scrolling is done programmatically, so this always reports false and the value
                // cannot be changed.
                return false;
            }
            set
            {
                //Do nothing...
            }
        }

        /// <summary>
        /// Gets or sets the type of the scroll to visible.
        /// </summary>
        /// <value>The type of the scroll to visible.</value>
        [Category("Behavior"), Description("Scroll element to visible type (Element top at window top/Element bottom at window bottom)."),
        DataMember(Name = "ScrollToVisibleType")]
        [PrimaryProperty]
        public ScrollToVisibleType ScrollToVisibleType
        {
            get { return _scrollType; }
            set
            {
                if (_scrollType != value)
                {
                    _scrollType = value;
                    OnPropertyChanged("ScrollToVisibleType");
                }
            }
        }

        /// <summary>
        /// Called when the browser is instructed to execute this action.
        /// </summary>
        /// <param name="hostApp">The host app.</param>
        public override void Execute(IApplication hostApp)
        {
            // A direct cast is used, so a target of the wrong type throws here.
            FrameworkElement el = (FrameworkElement)(Targets[PrimaryTargetKey]);
            el.ScrollToVisible(_scrollType);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            // The scroll type is emitted by enum name, so the generated code follows the member
            // name, not its numeric value.
            CodeMethodInvokeExpression methodInvoke =
                new CodeMethodInvokeExpression(CreateElementReference(PrimaryTargetKey), "ScrollToVisible",
                new CodeFieldReferenceExpression(
                new CodeTypeReferenceExpression(typeof(ScrollToVisibleType)), _scrollType.ToString()));

            TestMethod.Statements.Add(methodInvoke);
        }
    }
}
