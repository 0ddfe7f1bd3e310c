using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.BackwardsCompatibility;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A test file of the older (1.0.0) format read into the current test model through TestSurrogate: its recorded
    /// elements (the older elements model's FindParamElement) come back as current element descriptors.
    /// </summary>
    public class OlderFilesTests
    {
        [Fact]
        public void OlderTestIsReadWithItsElementsAsFindExpressions()
        {
            var page = new PageUri(new Uri("http://127.0.0.1/login"), "Login");
            var older = new OlderTest
            {
                Name = "Login",
                Description = "Signs in",
                Path = "Login.tstest",
                IndependentDescriptors = new List<OlderElementDescriptor>
                {
                    new OlderElementDescriptor
                    {
                        Name = "SubmitButton",
                        Page = page,
                        FindInfo = new OlderFindParamElement("SubmitButton", new FindParam("id=submit")),
                        HtmlControlType = typeof(object).FullName,
                    },
                },
            };
            var knownTypes = new[] { typeof(FindParam) };
            var text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text))
                new DataContractSerializer(typeof(OlderTest), knownTypes).WriteObject(writer, older);

            Test test;
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
                test = (Test)new DataContractSerializer(typeof(Test), knownTypes, int.MaxValue, false, false, new TestSurrogate()).ReadObject(reader);

            Assert.Equal(new[] { "Login", "Signs in", "Login.tstest" }, new[] { test.Name, test.Description, test.Path });
            var descriptor = test.IndependentDescriptors.Single();
            Assert.Equal("SubmitButton", descriptor.Name);
            Assert.Equal(page.EntireUrl, ((PageUri)descriptor.PageUri).EntireUrl);
            Assert.Equal("SubmitButton", descriptor.FindExpressionInfo.FriendlyName);
            Assert.Equal(TechnologyType.Html, descriptor.TechnologyType);
            var expression = descriptor.FindExpressionInfo.FindExpressions.Single();
            Assert.Equal(TechnologyType.Html, expression.Key);
            Assert.Equal(new FindParam("id=submit").ToExpression().StringRepresentation, expression.Value.StringRepresentation);
        }

        /// <summary>
        /// The 1.0.0 test contract as an older version wrote it (the members this test fills).
        /// </summary>
        [DataContract(Name = "WebAiiTest", Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
        private class OlderTest
        {
            [DataMember(Name = "Description")]
            public string Description;
            [DataMember(Name = "IndependentDescriptors")]
            public List<OlderElementDescriptor> IndependentDescriptors;
            [DataMember(Name = "Name")]
            public string Name;
            [DataMember(Name = "Path")]
            public string Path;
        }

        [DataContract(Name = "ElementDescriptor", Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
        private class OlderElementDescriptor
        {
            [DataMember(Name = "Name")]
            public string Name;
            [DataMember(Name = "Page")]
            public PageUri Page;
            [DataMember(Name = "FindInfo")]
            public OlderFindParamElement FindInfo;
            [DataMember(Name = "HtmlControlType")]
            public string HtmlControlType;
        }

        /// <summary>
        /// A recorded element as the older elements model stored it (its ISerializable values).
        /// </summary>
        [Serializable]
        private class OlderFindParamElement : ISerializable
        {
            private readonly string _name;
            private readonly FindParam _findParam;

            public OlderFindParamElement(string name, FindParam findParam)
            {
                _name = name;
                _findParam = findParam;
            }

            protected OlderFindParamElement(SerializationInfo info, StreamingContext context)
            {
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("key", Guid.NewGuid().ToString());
                info.AddValue("name", _name);
                info.AddValue("findParam", _findParam);
                info.AddValue("refCount", 1);
                info.AddValue("lkgKey", -1);
                info.AddValue("fpKey", 0);
                info.AddValue("refByCode", false);
                info.AddValue("elementDescriptor", null);
                info.AddValue("validateUrl", false);
            }
        }
    }
}
