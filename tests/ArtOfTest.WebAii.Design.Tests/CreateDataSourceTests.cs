using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using ArtOfTest.Common.Design.Data;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The new data source dialog's model (CreateDataSourceViewModel, internal to the design assembly, reached by
    /// reflection) editing an existing database source, written as the dialog's Create writes one (DataHelper.CreateData:
    /// DbDataSource.CreateNew under DataSourceItem.ValidateFileName of the name): it takes the source's provider,
    /// connection string and name, and tells the page bound to them.
    /// </summary>
    public class CreateDataSourceTests
    {
        [Fact]
        public void Editing_a_database_source_fills_its_provider_connection_string_and_name()
        {
            Type modelType = typeof(ArtOfTest.WebAii.Design.ProjectModel.FileBasedNode).Assembly
                .GetType("ArtOfTest.WebAii.Design.UI.CreateDataSourceViewModel", true);
            object model = Activator.CreateInstance(modelType, true);
            object firstProvider = ((IEnumerable)modelType.GetProperty("DbProviders").GetValue(model)).Cast<object>().FirstOrDefault();
            Assert.NotNull(firstProvider);
            string invariantName = (string)firstProvider.GetType().GetProperty("InvariantName").GetValue(firstProvider);

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string file = Path.Combine(folder, DataSourceItem.ValidateFileName("Orders"));
                Assert.True(DbDataSource.CreateNew(invariantName, "Data Source=orders.db", file));
                var changed = new System.Collections.Generic.List<string>();
                ((System.ComponentModel.INotifyPropertyChanged)model).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

                modelType.GetProperty("DbDataSource").SetValue(model, new DbDataSource(file));

                Assert.Equal(TestDataType.DataBaseSource, (TestDataType)modelType.GetProperty("SelectedDataType").GetValue(model));
                Assert.Equal("Data Source=orders.db", modelType.GetProperty("ConnectionString").GetValue(model));
                Assert.Equal("Orders", modelType.GetProperty("DbConnectionName").GetValue(model));
                Assert.Same(firstProvider, modelType.GetProperty("DbProvidersSelectedItem").GetValue(model));
                Assert.Subset(new System.Collections.Generic.HashSet<string>(changed), new System.Collections.Generic.HashSet<string> { "ConnectionString", "DbProvidersSelectedItem", "DbConnectionName" });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Choosing_Excel_without_the_ACE_driver_shows_the_warning()
        {
            Type modelType = typeof(ArtOfTest.WebAii.Design.ProjectModel.FileBasedNode).Assembly
                .GetType("ArtOfTest.WebAii.Design.UI.CreateDataSourceViewModel", true);
            object model = Activator.CreateInstance(modelType, true);
            var changed = new System.Collections.Generic.List<string>();
            ((System.ComponentModel.INotifyPropertyChanged)model).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            PropertyInfo kind = modelType.GetProperty("SelectedDataType");
            PropertyInfo warning = modelType.GetProperty("AccessDatabaseEngineError");

            kind.SetValue(model, TestDataType.Excel);
            Assert.Contains("AccessDatabaseEngineError", changed);
            Assert.Contains("Microsoft.ACE.OLEDB.16.0", (string)warning.GetValue(model));

            kind.SetValue(model, TestDataType.CSVFile);
            Assert.Equal(string.Empty, warning.GetValue(model));
        }
    }
}
