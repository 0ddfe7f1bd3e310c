/*
 * Declares Back and Forward scroll directions, marked obsolete so that uses warn and point to the
 * navigate methods.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
namespace Telerik.WebAii.Controls.Xaml
{
    #region Enumerations
    [Obsolete("RadScheduler.ScrollView is now obsolete. Use NavigateForward/Back methods instead!")]
    public enum SchedulerScrollDirection
    {
        Back,
        Forward
    };
    #endregion
}
