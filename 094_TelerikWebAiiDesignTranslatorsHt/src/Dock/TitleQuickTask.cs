/*
 * Verification quick task for a RadDock's title text. Initialize copies Title into the field, and
 * DisplayMessage shows it without quotes, for example "title is Settings.". GetTask passes the
 * same value to TitleVerificationDescriptor. Both read the stored copy, so later changes on the
 * page do not alter the expected title.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    public class TitleQuickTask : RadControlQuickTask
    {
        string title;

        protected override string DisplayMessage
        {
            get { return String.Format("title is {0}.", title); }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new TitleVerificationDescriptor(ControlElement, title);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadDock dock = ControlElement.As<RadDock>();

            title = dock.Title;

            return true;
        }

    }
}
