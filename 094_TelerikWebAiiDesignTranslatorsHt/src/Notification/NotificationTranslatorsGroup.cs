/*
 * Groups the RadNotification translators under the notification icon from the resources;
 * LoadLocators registers a single RadNotificationTranslator.
 */
using ArtOfTest.Common.Design.Extensibility;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    public class NotificationTranslatorsGroup : RadTranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Notification;
            }
        }

        public override void LoadLocators()
        {
            // Each call adds a new translator instance to the Translators collection.
            Translators.Add(new RadNotificationTranslator());
        }
    }
}
