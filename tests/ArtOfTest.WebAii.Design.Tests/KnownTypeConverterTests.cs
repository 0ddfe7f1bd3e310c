using System.Collections.Generic;
using System.Runtime.Serialization;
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

        [CollectionDataContract]
        public class Machines : List<string>
        {
        }

        public class Agent
        {
            public Machines Machines { get; set; }
        }

        [Fact]
        public void KnownCollectionIsWrittenWithItsType_AndReadsBack_AsDoesOneWrittenAsAPlainArray()
        {
            var settings = new JsonSerializerSettings { Converters = { new JsonKnownTypeConverter(new[] { typeof(Agent), typeof(Machines) }) } };
            var agent = new Agent { Machines = new Machines { "agent1", "agent2" } };

            string wrapped = JsonConvert.SerializeObject(agent, settings);

            Assert.Contains("\"Machines\":{\"__type\":\"" + typeof(Machines) + "\",\"__value\":[\"agent1\",\"agent2\"]}", wrapped);
            Assert.Equal(new[] { "agent1", "agent2" }, JsonConvert.DeserializeObject<Agent>(wrapped, settings).Machines);
            Assert.Equal(new[] { "agent1", "agent2" }, JsonConvert.DeserializeObject<Agent>(JsonConvert.SerializeObject(agent), settings).Machines);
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
