using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Execution;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The runner program's build-server publishing arguments as the command-line runner publishes them.
    /// </summary>
    public class TfsPublishArgsTests
    {
        private static TfsPublishArgs Load(params string[] keysAndValues)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            for (int i = 0; i < keysAndValues.Length; i += 2)
                args.Add(keysAndValues[i], keysAndValues[i + 1]);
            TfsPublishArgs publish = new TfsPublishArgs();
            publish.Load(args);
            return publish;
        }

        [Fact]
        public void AllFiveArgumentsArePublished()
        {
            TfsPublishArgs publish = Load("server", "tfs", "buildId", "B1", "project", "P", "platform", "x86", "flavor", "Debug", "mails", "a@b");

            Assert.True(publish.IsValid);
            Assert.Equal(new Dictionary<string, string> { { "server", "tfs" }, { "buildId", "B1" }, { "project", "P" }, { "platform", "x86" }, { "flavor", "Debug" } },
                publish.BuildArgs());
        }

        [Fact]
        public void WithoutServerNothingIsPublished()
        {
            Assert.False(Load("buildId", "B1", "schedule", "true").IsValid);
            Assert.False(new TfsPublishArgs().IsValid);
        }

        [Fact]
        public void MissingArgumentIsReported()
        {
            Assert.Throws<KeyNotFoundException>(() => Load("server", "tfs", "buildId", "B1").BuildArgs());
        }
    }
}
