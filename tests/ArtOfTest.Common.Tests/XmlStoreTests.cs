using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common.Serialization;
using Xunit;

namespace ArtOfTest.Common.Tests
{
    // Job: an object that persists itself through XmlStoreNode is saved to an XML file and read back.
    public class XmlStoreTests
    {
        public class RunSettings : IXmlPersistable
        {
            public string Browser { get; set; }
            public int Timeout { get; set; }
            public bool Headless { get; set; }
            public List<string> Tags { get; set; }
            public WaitResultType LastResult { get; set; }

            public string RootName { get { return "RunSettings"; } }
            public Version CurrentVersion { get { return new Version(1, 0); } }
            public XmlBlob XmlBlob { get; set; }

            public void SaveTo(XmlStoreNode store)
            {
                store.AddValue("Browser", Browser);
                store.AddValue("Timeout", Timeout);
                store.AddValue("Headless", Headless);
                store.AddValue("Tags", Tags);
                store.AddValue("LastResult", LastResult);
            }

            public void LoadFrom(XmlStoreNode store)
            {
                Browser = store.GetValue<string>("Browser");
                Timeout = store.GetValue<int>("Timeout");
                Headless = store.GetValue<bool>("Headless");
                Tags = store.GetValue<List<string>>("Tags");
                LastResult = store.GetValue<WaitResultType>("LastResult");
            }
        }

        [Fact]
        public void Save_to_file_and_load_gives_back_the_same_values()
        {
            string folder = Path.Combine(Path.GetTempPath(), "xmlstore-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string file = Path.Combine(folder, "settings.xml");
                var saved = new RunSettings { Browser = "chrome", Timeout = 30000, Headless = true, Tags = new List<string> { "smoke", "login" }, LastResult = WaitResultType.TimedOut };

                XmlStore.SaveToFile(file, saved);
                RunSettings loaded = XmlStore.ReadFromFile<RunSettings>(file);

                Assert.Equal("chrome", loaded.Browser);
                Assert.Equal(30000, loaded.Timeout);
                Assert.True(loaded.Headless);
                Assert.Equal(new[] { "smoke", "login" }, loaded.Tags);
                Assert.Equal(WaitResultType.TimedOut, loaded.LastResult);
                Assert.Contains("<RunSettings", File.ReadAllText(file));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void A_null_item_in_a_list_is_left_out_of_the_saved_xml()
        {
            var saved = new RunSettings { Browser = "chrome", Tags = new List<string> { "smoke", null, "login" } };

            RunSettings loaded = XmlStore.ReadFromString<RunSettings>(XmlStore.SaveToString(saved));

            Assert.Equal(new[] { "smoke", "login" }, loaded.Tags);
        }

        [Theory]
        [InlineData("", "Браузер по умолчанию")]
        [InlineData("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<!-- saved runs -->\r\n", "chrome")]
        public void Objects_saved_one_after_another_to_a_stream_are_read_back_in_turn(string before, string browser)
        {
            using (var stream = new MemoryStream())
            {
                byte[] header = System.Text.Encoding.UTF8.GetBytes(before);
                stream.Write(header, 0, header.Length);
                XmlStore.SaveToStream(stream, new RunSettings { Browser = browser, Timeout = 1 });
                XmlStore.SaveToStream(stream, new RunSettings { Browser = "firefox", Timeout = 2 });
                stream.Position = 0;

                RunSettings first = XmlStore.ReadFromStream<RunSettings>(stream);
                RunSettings second = XmlStore.ReadFromStream<RunSettings>(stream);

                Assert.Equal(browser, first.Browser);
                Assert.Equal("firefox", second.Browser);
                Assert.Equal(2, second.Timeout);
            }
        }

        [Fact]
        public void Reading_xml_that_is_not_well_formed_fails_with_a_persistence_exception()
        {
            Assert.Throws<XmlPersistenceException>(() => XmlStore.ReadFromString<RunSettings>("<RunSettings"));
        }
    }
}
