using System;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// Records a scroll action.
    /// </summary>
    [DataContract(Name = "RadTabControlScrollTabsAction")]
    [Serializable]
    public class ScrollTabsAction : Common.RadControlActionDescriptor
    {
        /// <summary>
        /// Serialized through the ScrollType data member, so the default constructor leaves it at
        /// the enum's default value until deserialization sets it.
        /// </summary>
        LeftRightTabScrollType scrollType;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ScrollTabsAction()
        {
        }

        /// <summary>
        /// Creates an instance of the action with its properties.
        /// </summary>
        /// <param name="target">The target of the action - the RadTabControl element.</param>
        /// <param name="scrollType">The scroll typ - Left or Right.</param>
        public ScrollTabsAction(FrameworkElement target, LeftRightTabScrollType scrollType)
            : base("radtabcontrol", typeof(IRadTabControl), target)
        {
            this.scrollType = scrollType;
        }

        /// <summary>
        /// Gets or sets the scroll type - Left or Right.
        /// </summary>
        [DataMember(Name = "ScrollType")]
        [Category("Execution")]
        [Description("The tabs scroll type.")]
        [DataDriven()]
        public LeftRightTabScrollType ScrollType
        {
            get { return scrollType; }
            set { scrollType = value; }
        }

        /// <summary>
        /// Gets the description of the action.
        /// </summary>
        protected override string Description
        {
            // Example: a Right scroll reads "tab scroll to 'Right' action.".
            get { return string.Format(@"tab scroll to '{0}' action.", ScrollType.ToString()); }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="appHost">Host Application</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // The cast reinterprets the recorded element as the tab control wrapper, so the target
            // must be the RadTabControl element this action was recorded on.
            IRadTabControl tabControl = ControlElement.CastAs<IRadTabControl>();

            // Only Left and Right are handled; any other enum value makes execution do nothing
            // rather than fail.
            switch (ScrollType)
            {
                case LeftRightTabScrollType.Left:
                    tabControl.ScrollLeft();
                    break;
                case LeftRightTabScrollType.Right:
                    tabControl.ScrollRight();
                    break;
            }
        }

        /// <summary>
        /// Converts the action to string form.
        /// </summary>
        /// <returns>The action in string form.</returns>
        public override void ToCode()
        {
            // Stays null if ScrollType is neither Left nor Right, and that null is then passed on
            // as the method name.
            string methodName = null;
            switch (ScrollType)
            {
                case LeftRightTabScrollType.Left:
                    methodName = "ScrollLeft";
                    break;
                case LeftRightTabScrollType.Right:
                    methodName = "ScrollRight";
                    break;
            }
            // The emitted code calls the same method that Execute invokes, so replay and generated
            // code stay in step.
            ToCodeTargetInvokeMethod(methodName);
        }
    }
}
