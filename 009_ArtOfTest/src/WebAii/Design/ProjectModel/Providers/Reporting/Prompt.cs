/*
 * A notification that also carries an InteractionOptions value, delivered to prompt handlers
 * inside PromptReportingArgs.
 */
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting
{
    public class Prompt : Notification
    {
        #region Constructs
        #endregion

        #region Methods

        #region Properties

        public InteractionOptions Option { get; set; }

        #endregion

        #endregion
    }
}
