/*
 * Defines the recorded click step for a RadNotification. When it is created from an element, it
 * registers the notification control type under ControlName. On replay, Execute clicks the element
 * viewed as a RadNotification, and code generation is left entirely to the base class.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    [Serializable]
    [DataContract (Name="NotificationClickAction")]
    class NotificationClickAction : RadControlAction
    {
        public NotificationClickAction(ArtOfTest.WebAii.ObjectModel.Element notification) : base(notification)
        {
            // Maps this step's ControlName to RadNotification, so the stored element is treated as
            // that control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadNotification));    
        }

        /// <summary>
        /// The parameterless constructor skips the type registration done by the element
        /// constructor.
        /// </summary>
        public NotificationClickAction()
			:base()
		{
		}
        
        protected override string Description
        {
            get
            {
                return "Notification click";
            }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            // The browser argument is not read; the click goes through the stored ControlElement.
            RadNotification notification = this.ControlElement.As<RadNotification>();
            ((HtmlControl)notification).Click();
        }
        public override void ToCode()
        {
            base.ToCode();
        }
    }
}
