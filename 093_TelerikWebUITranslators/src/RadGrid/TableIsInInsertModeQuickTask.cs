/*
 * Snapshots whether a RadGrid table currently has an item being inserted and offers that state as
 * a verification. Initialize binds to the enclosing "RadGridTable" element and reads
 * IsItemInserted once. DisplayMessage and GetTask both use that stored flag, so Initialize must
 * run before either of them.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class TableIsInInsertModeQuickTask : RadControlQuickTask
    {
        private Boolean isInInsertMode;

        protected override string DisplayMessage
        {
            // True gives "is in insert mode." and false gives "is not in insert mode.".
            get { return string.Format("is {0}in insert mode.", isInInsertMode ? string.Empty : "not "); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TableIsInInsertModeVerificationDescriptor(ControlElement, isInInsertMode);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");
            RadGridTableViewHtmlControl tableControl = ControlElement.As<RadGridTableViewHtmlControl>();
            isInInsertMode = tableControl.IsItemInserted;
            return true;
        }
    }
}
