using System;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using ArtOfTest.WebAii.Javascript;
using Xunit;

namespace ArtOfTest.WebAii.Tests
{
    public class JsonTests
    {
        private static JsonObject Read(string json)
        {
            using (XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), XmlDictionaryReaderQuotas.Max))
            {
                return new JsonObject(reader);
            }
        }

        [Fact]
        public void A_json_object_is_read_into_members_by_name_and_items_by_position()
        {
            JsonObject result = Read("{\"name\":\"cart\",\"sizes\":[1,2.5,null],\"open\":true,\"owner\":{\"id\":\"7\"},\"a b\":\"spaced\"}");

            Assert.Equal(5, result.Count);
            Assert.Equal("cart", result["name"].ToString());
            Assert.Equal("2.5", result["sizes"][1].ToString());
            Assert.True(result["sizes"][2].IsNull);
            Assert.Equal("true", result["open"].ToString());
            Assert.Equal("7", result["owner"]["id"].ToString());
            Assert.Equal("spaced", result["a b"].ToString());
            Assert.Throws<InvalidOperationException>(() => result["name"][0]);
        }
    }
}
