/*
 * Carries a text message for user-facing reporting; Error and Prompt derive from it.
 */
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting
{
    public class Notification
    {
        #region Constructs

        #endregion

        #region Methods

        #region Properties

        public string Message { get; set; }

        #endregion

        #endregion
    }
}
