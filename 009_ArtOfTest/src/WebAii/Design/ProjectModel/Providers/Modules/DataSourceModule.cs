/*
 * Wraps a FileSystemProvider to expose the project's data source items and to route additions and
 * deletions through it, adding source control steps when a source control provider is set. The
 * constructor subscribes to the provider's item-loaded event, and CleanUp unsubscribes before
 * dropping the provider, so CleanUp must run before the module is discarded. Each loaded item
 * first has its source control status refreshed when the project is loaded and connected, and is
 * then re-raised to this module's subscribers.
 */
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Modules
{
    public class DataSourceModule : ModuleBase
    {
        #region Fields

        private FileSystemProvider _fileSystemProvider;

        #endregion //---------------------*--Fields--*--------------------//

        #region Events

        public event Action<LightDataSourceElement> DataSourceItemLoaded;

        #endregion //---------------------*--Events--*--------------------//

        #region Properties

        protected FileSystemProvider FileSystemProvider
        {
            get
            {
                return _fileSystemProvider;
            }
        }
        public IList<LightDataSourceElement> DataSourceItems
        {
            get
            {
                return FileSystemProvider.DataSourceItems;
            }
        }
        protected SourceControl.SourceControlProviderBase SourceControlProvider
        {
            get
            {
                return FileSystemProvider.SourceControl;
            }
        }
        protected override Project Project
        {
            get
            {
                return FileSystemProvider.OwnerProject;
            }
        }

        #endregion //---------------------*--Properties--*--------------------//

        #region Constructs

        internal DataSourceModule(FileSystemProvider provider)
        {
            _fileSystemProvider = provider;
            HookFileSystemProvider();
        }

        #endregion //---------------------*--Constructs--*--------------------//

        #region Methods

        public void AddDataSource(string path)
        {
            FileSystemProvider.AddDataSource(path);
        }

        /// <summary>
        /// Removes the file from source control before asking the provider to delete the item; when
        /// no source control provider exists, only the provider deletion happens.
        /// </summary>
        public void DeleteDataSourceItem(LightDataSourceElement lDataSource) 
        {
            if (SourceControlProvider != null)
            {
                SourceControlProvider.RemoveFiles(new string[] { lDataSource.Path });
            }
            FileSystemProvider.DeleteDataSourceItem(lDataSource);
        }

        /// <summary>
        /// Unhooking has to happen before the field is cleared, because UnHookFileSystemProvider
        /// reads the provider through the FileSystemProvider property.
        /// </summary>
        internal override void CleanUp()
        {
            UnHookFileSystemProvider();
            base.CleanUp();
            _fileSystemProvider = null;
        }

        #region Daisy-chained events

        private void HookFileSystemProvider()
        {
            FileSystemProvider.DataSourceItemLoaded += OnDataSourceItemLoaded;
        }

        private void UnHookFileSystemProvider()
        {
            FileSystemProvider.DataSourceItemLoaded -= OnDataSourceItemLoaded;
        }

        private void OnDataSourceItemLoaded(LightDataSourceElement dataSourceItem)
        {
            // The status query sets the item's SourceControlStatus, so running it before raising
            // the event means subscribers see the refreshed status.
            if (Project.DataManager.LightProject.IsProjectLoaded && SourceControlProvider != null && SourceControlProvider.IsConnected)
            {
                SourceControlProvider.QueryLightProjectElementsState(dataSourceItem);
            }
            if (DataSourceItemLoaded != null)
            {
                DataSourceItemLoaded(dataSourceItem);
            }
        }

        #endregion //---------------------*--Daisy-chained Events--*--------------------//

        #endregion //---------------------*--Methods--*--------------------//
    }
}
