using System.Xml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAiiVSIP;
using Microsoft.VisualStudio.TestTools.Common.Xml;
using Xunit;

namespace ArtOfTest.WebAiiVSIP.Tests
{
    public class WebAiiTestRunConfigTests
    {
        private static XmlElement NewElement(WebAiiTestRunConfig config)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement(config.ElementName, config.NamespaceUri);
            doc.AppendChild(element);
            return element;
        }

        [Fact]
        public void SavedSettingsLoadBackFromTheTestSettingsElement()
        {
            WebAiiTestRunConfig saved = new WebAiiTestRunConfig();
            saved.RunSettings.ExecuteCommandTimeout = 12345;
            saved.RunSettings.Web.BaseUrl = "http://127.0.0.1:8080/app";
            XmlElement element = NewElement(saved);

            saved.Save(element, new XmlTestStoreParameters());
            WebAiiTestRunConfig loaded = new WebAiiTestRunConfig();
            loaded.Load(element, new XmlTestStoreParameters());

            Assert.Contains("12345", element.GetAttribute("Settings"));
            Assert.NotSame(saved.RunSettings, loaded.RunSettings);
            Assert.Equal(12345, loaded.RunSettings.ExecuteCommandTimeout);
            Assert.Equal("http://127.0.0.1:8080/app", loaded.RunSettings.Web.BaseUrl);
        }

        [Fact]
        public void AnOlderFileWithAnElementSettingsNoLongerHasStillLoads()
        {
            WebAiiTestRunConfig saved = new WebAiiTestRunConfig();
            saved.RunSettings.ExecuteCommandTimeout = 4321;
            XmlElement element = NewElement(saved);
            saved.Save(element, new XmlTestStoreParameters());
            string text = element.GetAttribute("Settings");
            int close = text.LastIndexOf("</");
            element.SetAttribute("Settings", text.Substring(0, close) + "<RemovedLongAgo>true</RemovedLongAgo>" + text.Substring(close));

            WebAiiTestRunConfig loaded = new WebAiiTestRunConfig();
            loaded.Load(element, new XmlTestStoreParameters());

            Assert.Equal(4321, loaded.RunSettings.ExecuteCommandTimeout);
        }

        [Fact]
        public void AnElementWithoutSettingsIsNotAValidConfiguration()
        {
            WebAiiTestRunConfig config = new WebAiiTestRunConfig();
            XmlElement element = NewElement(config);

            Assert.Throws<System.InvalidOperationException>(() => config.Load(element, new XmlTestStoreParameters()));
        }
    }
}
