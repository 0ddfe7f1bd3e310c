/*
 * Quick tasks for RadTabControl verifications: each class reads one property of the tab control
 * from the chosen element in Initialize, hands it to the base Initialize with the "radtabcontrol"
 * tag, and later builds a matching verification descriptor in GetTask from ControlElement and
 * Value. The boolean properties derive from RadControlIsOrIsNotQuickTask and yield is/is-not
 * checks. The visibility, index and orientation tasks derive from RadControlPropertyQuickTask and
 * yield typed property verifications. The property name string given to each verification matches
 * the IRadTabControl member read in Initialize, so renaming one side means changing the other.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    using System.ComponentModel;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;

    public class AllTabsEqualHeightQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string Description
        {
            // IsPositiveValue picks the verb: true gives "all tabs have equal height.", false
            // gives "all tabs have no equal height.".
            get { return string.Format("all tabs {0} equal height.", IsPositiveValue ? "have" : "have no"); }
        }

        public override AutomationDescriptor GetTask()
        {
            // This task uses its own verification type and passes only the property name. The
            // other boolean tasks here also pass DescriptionStart and PropertyDescription.
            return new AllTabsHaveEqualHeightVerification(ControlElement, Value, "AllTabsEqualHeight");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The direct cast throws InvalidCastException if the target is not a FrameworkElement;
            // Initialize has no path that returns false.
            FrameworkElement element = (FrameworkElement)currentElement;
            // The value read now is what the base Initialize receives, so the check starts from
            // the control's state at the moment the task is set up.
            bool val = element.CastAs<IRadTabControl>().AllTabsEqualHeight; 
            Initialize("radtabcontrol", element, val);
            return true;
        }
    }

    public class AllowDragOverTabQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            get { return "drag over tab"; }
        }

        protected override string PropertyDescription
        {
            get { return "allowed"; }
        }


        public override AutomationDescriptor GetTask()
        {
            // Both description pieces are passed, so the check's wording is built from "drag over
            // tab" and "allowed" together with the is/is-not choice.
            return new TabControlIsOrIsNotVerification(ControlElement, Value, "AllowDragOverTab", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            bool val = element.CastAs<IRadTabControl>().AllowDragOverTab;
            Initialize("radtabcontrol", element, val);
            return true;
        }
    }

    public class BackgroundVisibilityQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "background visibility"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The Visibility captured in Initialize is passed as Value. "BackgroundVisibility"
            // must name the same IRadTabControl member read there.
            return new TabControlVisibilityPropertyVerification(ControlElement, Value, "BackgroundVisibility", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            Visibility val = element.CastAs<IRadTabControl>().BackgroundVisibility;
            Initialize("radtabcontrol", element, val);
            return true;
        }
    }
    
    public class SelectedIndexQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "selected index"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // SelectedIndex is captured as a plain int, so the verification starts from whichever
            // index was selected when Initialize ran.
            return new TabControlIntegerPropertyVerification(ControlElement, Value, "SelectedIndex", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            int val = element.CastAs<IRadTabControl>().SelectedIndex;
            Initialize("radtabcontrol", element, val);
            return true;
        }
    }

    public class TabOrientationQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "tab orientation"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The Orientation enum value captured in Initialize travels as Value, and
            // "TabOrientation" names the member it came from.
            return new TabControlOrientationPropertyVerification(ControlElement, Value, "TabOrientation", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            Orientation val = element.CastAs<IRadTabControl>().TabOrientation;
            Initialize("radtabcontrol", element, val);
            return true;
        }
    }

    public class ReorderTabRowsQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            get { return "reorder tab rows on selection"; }
        }

        protected override string PropertyDescription
        {
            get { return "enabled"; }
        }


        public override AutomationDescriptor GetTask()
        {
            // Same shape as the drag-over task, with "reorder tab rows on selection" and "enabled"
            // as the description pieces.
            return new TabControlIsOrIsNotVerification(ControlElement, Value, "ReorderTabRows", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            bool val = element.CastAs<IRadTabControl>().ReorderTabRows;
            Initialize("radtabcontrol", element, val);
            return true;
        }
    }
}
