/*
 * Loads every file in the project's Data folder that DataSourceItem recognizes as a data source.
 * Each one is wrapped in a LightDataSourceElement, kept in CachedSources and announced through
 * ItemLoaded. SmartRefresh later adds only the files not yet cached. Lookup and update by id are
 * not supported.
 */
using ArtOfTest.Common.Design.Data;
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class DataSourcesProvider : BaseProvider<LightDataSourceElement>
    {
        internal const string DATA_FOLDER = "Data";

        public DataSourcesProvider()
        {
            _cachedSources = new List<LightDataSourceElement>();
        }

        private readonly List<LightDataSourceElement> _cachedSources;
        public List<LightDataSourceElement> CachedSources
        {
            get { return _cachedSources; }
        }

        public void AddItem(string path)
        {
            LoadFileSource(path);
        }

        public override void Clear()
        {
            _cachedSources.Clear();
            Project = null;
        }

        public override bool TryUpdateItem(LightDataSourceElement item)
        {
            throw new NotSupportedException();
        }

        public override LightDataSourceElement GetItem(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes the item from the cache first, then deletes its file. Any exception is reported
        /// and not rethrown.
        /// </summary>
        public void DeleteItem(LightDataSourceElement item)
        {
            try
            {
                CachedSources.Remove(item);
                SafeFileOperations.DeleteFile(item.Path, false);
            }
            catch (Exception exception)
            {
                ArtOfTest.Common.TraceInfo.TestStudio.ReportException(exception);
            }
        }

        /// <summary>
        /// Records the location through the base Load, then reads each file in the Data subfolder.
        /// A missing folder still ends with LoadCompleted. An exception is reported and swallowed,
        /// and then LoadCompleted is not raised.
        /// </summary>
        public override void Load(string location)
        {
            try
            {
                base.Load(location);

                string loadFrom = System.IO.Path.Combine(location, DataSourcesProvider.DATA_FOLDER);
                if (Directory.Exists(loadFrom))
                {
                    foreach (var file in Directory.GetFiles(loadFrom))
                    {
                        LoadFileSource(file);
                    }
                }
                OnLoadCompleted();
            }
            catch (Exception exc)
            {
                ArtOfTest.Common.TraceInfo.TestStudio.ReportException(exc);
            }
        }

        private void LoadFileSource(string file)
        {
            // Files that GetDataSource returns null for are skipped without being cached or
            // announced.
            var dataItem = DataSourceItem.GetDataSource(file);
            if (dataItem != null)
            {
                // Each element is built with this provider's Key and ProjectLocation, so Load must
                // have set the location first.
                LightDataSourceElement ds = new LightDataSourceElement(Key, ProjectLocation, dataItem);
                CachedSources.Add(ds);
                OnItemLoaded(ds);
            }
        }

        public void SmartRefresh()
        {
            string loadFrom = System.IO.Path.Combine(ProjectLocation, DataSourcesProvider.DATA_FOLDER);
            if (Directory.Exists(loadFrom))
            {
                foreach (var file in Directory.GetFiles(loadFrom))
                {
                    // Compares paths in lower case, so "Data/Users.xlsx" and "data/users.XLSX"
                    // count as the same source and are not loaded twice.
                    if (!CachedSources.Any((cSource) => { return cSource.Path.ToLower() == file.ToLower(); }))
                    {
                        LoadFileSource(file);
                    }
                }
            }
        }
    }
}
