using System;
using System.CodeDom;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Descriptor to provide event the ability to set focus on a UI Element
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    [SupportsImageCapture(false)]
    internal class FocusActionDescriptor : HtmlActionDescriptor
    {
        private ScrollToVisibleType _scrollToVisibleType;
        /// <summary>
        /// Tells an explicitly chosen scroll type apart from the enum default, so the no-argument
        /// ScrollToVisible overload can be used when nothing was chosen.
        /// </summary>
        private bool _scrollTypeSet;

        /// <summary>
        /// Default constructor
        /// </summary>
        public FocusActionDescriptor()
        {
        }

        /// <summary>
        /// Initialize a new instance of <see cref="FocusActionDescriptor"/>
        /// </summary>
        /// <param name="target"></param>
        public FocusActionDescriptor(Element target)
            : base("target", target)
        {
        }

        /// <summary>
        /// Initialize a new instance of <see cref="FocusActionDescriptor"/>
        /// </summary>
        /// <param name="target"></param>
        /// <param name="scrollToVisibleType"></param>
        public FocusActionDescriptor(Element target, ScrollToVisibleType scrollToVisibleType)
            : base("target", target)
        {
            _scrollToVisibleType = scrollToVisibleType;
            // Only this constructor marks the type as chosen. The single-argument constructor
            // leaves the browser's own default scroll behavior in effect.
            _scrollTypeSet = true;
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="browser">The Browser under test</param>
        public override void Execute(Browser browser)
        {
            // When no type was chosen, the overload without a type is called so the browser's
            // default applies.
            if (!_scrollTypeSet)
            {
                browser.Actions.ScrollToVisible((Element)Targets["target"]);
            }
            else
            {
                browser.Actions.ScrollToVisible((Element)Targets["target"], _scrollToVisibleType);
            }
        }

        /// <summary>
        /// Outputs code for the action into <see cref="Action.TestMethod" />
        /// </summary>
        public override void ToCode()
        {
            // The same split is kept in the generated code, so the recorded step and the emitted
            // step scroll the same way.
            if (!_scrollTypeSet)
            {
                InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "ScrollToVisible", GetProjectLanguage());
            }
            else
            {
                InvokeMethod("target", ElementDescriptors["target"].HtmlControlType, true, "ScrollToVisible", GetProjectLanguage(), _scrollToVisibleType);
            }
            
        }

        /// <summary>
        /// Primary Target key used to reference primary target element on the Action.
        /// This determines the setting of Action.PrimaryTarget
        /// </summary>
        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        /// <summary>
        /// The friendly description of this action
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                string sType = null;
                // When no type was set, the description still uses _scrollToVisibleType's current
                // value, which may differ from the browser default used by Execute.
                switch (_scrollToVisibleType)
                {
                    case ScrollToVisibleType.ElementCenterAtWindowCenter:
                        sType = "center";
                        break;

                    case ScrollToVisibleType.ElementTopAtWindowTop:
                        sType = "top";
                        break;

                    case ScrollToVisibleType.ElementBottomAtWindowBottom:
                    // Any value not matched above is described as "bottom".
                    default:
                        sType = "bottom";
                        break;
                }
                return string.Format("Scroll {0} to {1} of window.", ElementDescriptors["target"].FindExpressionInfo.FriendlyName, sType);
            }
        }


        /// <summary>
        /// Scroll-To_visible Type
        /// </summary>
        [DataMember(Name = "ScrollVisibleType")]
        [Description("Scroll element to visible type (Element top at window top/Element bottom at window bottom).")]
        [Category("Behavior")]
        [PrimaryPropertyAttribute]
        public ScrollToVisibleType ScrollToVisibleType
        {
            get { return _scrollToVisibleType; }
            // Changing the type marks it as chosen, so Execute and ToCode use the chosen type.
            set
            {
                if (_scrollToVisibleType != value)
                {
                    _scrollTypeSet = true;
                }
                _scrollToVisibleType = value;
                OnPropertyChanged("ScrollToVisibleType");
            }
        }

        /// <summary>
        /// Scroll-To_visible Type Bool
        /// </summary>
        [DataMember(Name = "ScrollTypeSet")]
        [Description("Whether the scroll type has been set.")]
        [Category("Behavior")]
        [Browsable(false)]
        public bool ScrollTypeSet
        {
            get { return _scrollTypeSet; }
            set
            {
                _scrollTypeSet = value;
                OnPropertyChanged("ScrollTypeSet");
            }
        }
    }
}
