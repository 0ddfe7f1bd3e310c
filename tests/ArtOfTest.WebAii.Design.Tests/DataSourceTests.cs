using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.WebAii.Design.UI.DataSources.ViewModels;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A data-bound test reads its rows through the data source that its data file's extension picks
    /// (DataSourceItem.GetDataSource, internal to the design assembly, reached by reflection).
    /// </summary>
    public class DataSourceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DesignDataTests_" + Guid.NewGuid().ToString("N"));

        public DataSourceTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string WriteUsers(int count)
        {
            string path = Path.Combine(_folder, "users.xml");
            var writer = new System.Text.StringBuilder("<Users>");
            for (int i = 1; i <= count; i++)
            {
                writer.AppendFormat("<User><Name>user{0}</Name><Age>{1}</Age></User>", i, 20 + i);
            }
            writer.Append("</Users>");
            File.WriteAllText(path, writer.ToString());
            return path;
        }

        private static object GetDataSource(string path)
        {
            Type itemType = typeof(DataInfo).Assembly.GetType("ArtOfTest.Common.Design.Data.DataSourceItem", true);
            return itemType.GetMethod("GetDataSource", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { path });
        }

        private static DataTable GetData(object source, DataInfo info, bool unfiltered)
        {
            return (DataTable)source.GetType().GetMethod("GetData").Invoke(source, new object[] { info, unfiltered });
        }

        [Fact]
        public void XmlFile_RowsOfTheBinding_CutToItsDataRange()
        {
            string path = WriteUsers(5);
            DataInfo info = new DataInfo { DataProvider = "users.xml", DataTable = "User", DataRangeString = "2:4" };

            object source = GetDataSource(path);
            DataTable rows = GetData(source, info, false);

            Assert.Equal(TestDataType.XmlFile, info.DataType);
            Assert.Equal(new[] { "user2", "user3", "user4" }, new[] { rows.Rows[0]["Name"], rows.Rows[1]["Name"], rows.Rows[2]["Name"] });
            Assert.Equal(3, rows.Rows.Count);
        }

        [Theory]
        [InlineData(null, 5)]
        [InlineData(2, 2)]
        public void XmlFile_Unfiltered_IgnoresTheRange_AndLoadRecordsCountLimitsTheRows(int? loadRecords, int expectedRows)
        {
            string path = WriteUsers(5);
            DataInfo info = new DataInfo { DataProvider = "users.xml", DataTable = "User", DataRangeString = "2:3", LoadRecordsCount = loadRecords };

            object source = GetDataSource(path);

            Assert.Equal(expectedRows, GetData(source, info, true).Rows.Count);
        }

        [Fact]
        public void XmlFile_LoadRecordsCount_LeavesTheLoadedRowsWhole_ForTheNextQuery()
        {
            object source = GetDataSource(WriteUsers(5));

            GetData(source, new DataInfo { DataTable = "User", LoadRecordsCount = 2 }, true);

            Assert.Equal(5, GetData(source, new DataInfo { DataTable = "User" }, true).Rows.Count);
        }

        [Theory]
        [InlineData("User", 4L)]
        [InlineData(null, 4L)]
        [InlineData("Missing", 0L)]
        public void XmlFile_CountsTheRecordsOfTheNamedTable(string table, long expected)
        {
            object source = GetDataSource(WriteUsers(4));
            DataInfo info = new DataInfo { DataTable = table };

            Assert.Equal(expected, (long)source.GetType().GetMethod("GetDataCount").Invoke(source, new object[] { info }));
        }

        [Fact]
        public void BindTestDialog_ChoosingTheSource_ListsItsTablesAndPreviews_AndTheRangeUpdateCutsTheBoundRows()
        {
            WriteUsers(5);
            var test = new ArtOfTest.WebAii.Design.ProjectModel.Test("Bound", "Bound.tstest");
            var model = new BindTestViewModel(null);
            // DataHelper.BindTest: the data sources of the project's Data folder
            model.Init(test, DataHelper.GetDataSourcesList(_folder));

            model.SelectedDataSource = model.DataSources.Single();

            Assert.Equal(new[] { "User" }, model.DataTables);
            Assert.Equal("User", model.DataInfo.DataTable);
            Assert.Equal(5, model.PreviewData.Rows.Count);

            model.ApplyFilter = true;
            model.StartRow = 2;
            model.EndRow = 4;
            model.UpdateRangeCommand.Execute(null);

            Assert.Equal("2:4", model.DataInfo.DataRangeString);
            Assert.Equal(new object[] { "user2", "user3", "user4" }, model.PreviewData.Rows.Cast<DataRow>().Select(r => r["Name"]));
            // Bind copies the binding into the test; the run reads its rows through the source its provider names
            test.DataInfo.CopyFrom(model.DataInfo);
            Assert.Equal(3, DataHelper.GetDataSourceItem(test.DataInfo.DataProvider, _folder).GetData(test.DataInfo, false).Rows.Count);
        }

        [Theory]
        [InlineData("orders.csv", TestDataType.CSVFile)]
        [InlineData("orders.XLSX", TestDataType.Excel)]
        [InlineData("orders.dbsrc", TestDataType.DataBaseSource)]
        [InlineData("orders.txt", TestDataType.None)]
        public void DataProvider_ItsExtension_GivesTheDataType(string provider, TestDataType expected)
        {
            Assert.Equal(expected, new DataInfo { DataProvider = provider }.DataType);
        }
    }
}
