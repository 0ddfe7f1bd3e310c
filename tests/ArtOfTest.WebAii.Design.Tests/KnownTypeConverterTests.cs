using System.Collections.Generic;
using ArtOfTest.Common.Design;
using Newtonsoft.Json;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The serializer's known-type converter reads objects it wrote ({"__type", "__value"}) and objects written
    /// without it (a run result that the local result storage wrote as plain JSON) as their declared type.
    /// </summary>
    public class KnownTypeConverterTests
    {
        public class Run
        {
            public string Name { get; set; }

            public Run Previous { get; set; }

            public List<string> Machines { get; set; }
        }

        [Fact]
        public void ObjectWrittenWithoutTheConverter_ReadsBackAsItsDeclaredType_AndWrittenWithIt_Too()
        {
            var settings = new JsonSerializerSettings { Converters = { new JsonKnownTypeConverter(new[] { typeof(Run) }) } };
            var run = new Run { Name = "Smoke", Previous = new Run { Name = "Nightly" }, Machines = new List<string> { "agent1" } };

            Run plain = JsonConvert.DeserializeObject<Run>(JsonConvert.SerializeObject(run), settings);
            string wrapped = JsonConvert.SerializeObject(run, settings);
            Run typed = JsonConvert.DeserializeObject<Run>(wrapped, settings);

            Assert.Equal("Smoke", plain.Name);
            Assert.Equal("Nightly", plain.Previous.Name);
            Assert.Equal(new[] { "agent1" }, plain.Machines);
            Assert.Contains("\"__type\"", wrapped);
            Assert.Equal("Nightly", typed.Previous.Name);
        }
    }
}
