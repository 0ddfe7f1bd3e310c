/*
 * Concrete source control provider that connects by asking a factory for a client matching
 * Info.ServerType, connecting it and attaching it to the repository described by Info.
 * SourceControl and IsConnected are set only after every step succeeds; a failing step does not
 * set them and records its reason in LastError. It also treats a Team Foundation
 * service-unavailable exception as critical and clears read-only attributes before adding files to
 * TFS.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.Common.Design;
using System;
using Telerik.TestStudio.BaseUI.Common;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl
{
    public class TestStudioSourceControlProvider : SourceControlProviderBase
    {

        #region Methods

        #region Connection

        internal override bool Initialize(IRepositoryInfo scInfo, Guid projectId = new Guid(), string repositoryPath = null)
        {
            try
            {
                // Info is stored before PrepareRepository runs, because each connection step reads
                // it.
                Info = scInfo;
                return PrepareRepository(projectId, repositoryPath);
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        protected override bool IsExceptionCritical(Exception ex)
        {
            // The type is compared by its full name prefix, so the check needs no reference to the
            // Team Foundation assemblies.
            if (ex.GetType().FullName.StartsWith("Microsoft.TeamFoundation.TeamFoundationServiceUnavailableException"))
            {
                return true;
            }
            
            return base.IsExceptionCritical(ex);
        }

        private bool PrepareRepository(Guid projectId, string repositoryPath)
        {
            try
            {
                // Cleared first so a stale message from an earlier attempt does not survive a
                // successful connection.
                LastError = string.Empty;
                String error;
                var sc = SourceControlFactory.GetServer(Info.ServerType, out error, projectId, repositoryPath);

                if (sc == null)
                {
                    LastError = error;
                    return false;
                }

                if (!sc.ConnectToServer(Info.ServerInfo, Info.LocalPath, true))
                {
                    LastError = string.Format("Unable to connect to source control: {0}", sc.ErrorMessage);
                    return false;
                }

                RepositoryInfo.SetRepositoryNameAndComment(Info);

                if (!sc.AttachToRepository(Info))
                {
                    LastError = sc.ErrorMessage;
                    return false;
                }

                SourceControl = sc;
                IsConnected = true;
                return true;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                LastError = ex.Message;
                return false;
            }
        }

        #endregion

        public override void AddItems(string[] filePaths)
        {
            // TFS files are made writable before being added; other server types go straight to
            // the base add.
            if (Info.ServerType == SourceControlType.TFS)
            {
                SafeFileOperations.RemoveReadOnlyAttribute(filePaths);
            }
            base.AddItems(filePaths);
        }

        #endregion //---------------------*--Methods--*--------------------//
    }
}
