/*
 * Marks a notification as an error; it adds no members to Notification.
 */
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting
{
    public class Error : Notification
    {
        #region Constructs

        #endregion

        #region Methods

        #endregion
    }
}
