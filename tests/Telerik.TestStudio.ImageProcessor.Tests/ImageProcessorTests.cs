using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using ArtOfTest.WebAii.ImageProcessing;
using Xunit;

namespace Telerik.TestStudio.ImageProcessor.Tests
{
    /// <summary>
    /// The framework's own calls (ImageProcessorController): it starts the image processor program, which
    /// connects back over the named pipes and answers each request with the native wrapper's result.
    /// </summary>
    public class ImageProcessorTests : IClassFixture<ImageProcessorFixture>
    {
        private readonly ImageProcessorFixture images;
        private readonly string screen;

        public ImageProcessorTests(ImageProcessorFixture images)
        {
            this.images = images;
            screen = images.Noise("screen.png", 160, 120, 1);
        }

        [Fact]
        public async Task MatchTemplate_FindsTheBestPlaceOfAPart()
        {
            string part = images.Crop(screen, "part.png", 57, 38, 24, 18);

            var match = await ImageProcessorController.MatchTemplateAsync(screen, part);

            Assert.Equal(0, match.errorCode);
            Assert.Equal((57, 38), (match.x, match.y));
            Assert.True(match.score > 0.99, $"score {match.score}");
        }

        [Fact]
        public async Task FindAllMatches_FindsEveryPlaceOfAPartAndNoneOfAnother()
        {
            string part = images.Crop(screen, "part2.png", 100, 70, 24, 18);
            string other = images.Noise("other.png", 24, 18, 2);

            var found = await ImageProcessorController.FindAllMatchesAsync(screen, part, 90);
            var notFound = await ImageProcessorController.FindAllMatchesAsync(screen, other, 90);

            Assert.Equal(0, found.errorCode);
            var match = Assert.Single(found.matches);
            Assert.Equal((100, 70), (match.x, match.y));
            Assert.Equal(0, notFound.errorCode);
            Assert.Empty(notFound.matches);
        }

        [Fact]
        public async Task FindAllMatches_FromBytes_FindsThePart()
        {
            byte[] part = File.ReadAllBytes(images.Crop(screen, "part3.png", 10, 90, 30, 20));

            var found = await ImageProcessorController.FindAllMatchesAsync(File.ReadAllBytes(screen), part, 90);

            var match = Assert.Single(found.matches);
            Assert.Equal((10, 90), (match.x, match.y));
        }

        [Theory]
        [InlineData(24.9)]
        [InlineData(100.1)]
        public async Task FindAllMatches_ThresholdOutside25To100_IsRefused(double threshold)
        {
            var result = await ImageProcessorController.FindAllMatchesAsync(screen, screen, threshold);

            Assert.Equal(-2, result.errorCode);
            Assert.Empty(result.matches);
        }

        [Fact]
        public async Task MatchTemplate_WithoutPaths_IsRefused()
        {
            var match = await ImageProcessorController.MatchTemplateAsync("", screen);

            Assert.Equal(-2, match.errorCode);
        }

        [Fact]
        public async Task CompareImages_EqualImagesScoreOneAndDifferentLess()
        {
            string copy = Path.Combine(images.Root, "copy.png");
            File.Copy(screen, copy);
            string changed = images.WithBox(screen, "changed.png", new Rectangle(20, 20, 40, 30));

            var equal = await ImageProcessorController.CompareImagesAsync(screen, copy);
            var different = await ImageProcessorController.CompareImagesAsync(screen, changed);

            Assert.Equal(0, equal.errorCode);
            Assert.Equal(1.0, equal.score, 6);
            Assert.Equal(0, different.errorCode);
            Assert.InRange(different.score, 0.5, 0.99);
        }

        [Fact]
        public async Task CompareImage_FromBytes_TellsEqualFromDifferent()
        {
            byte[] first = File.ReadAllBytes(screen);
            byte[] other = File.ReadAllBytes(images.Noise("screen2.png", 160, 120, 3));

            var equal = await ImageProcessorController.CompareImageAsync(first, (byte[])first.Clone());
            var different = await ImageProcessorController.CompareImageAsync(first, other);

            Assert.Equal(1.0, equal.score, 6);
            Assert.True(different.score < 0.9, $"score {different.score}");
        }

        [Theory]
        [InlineData("", "A single argument")]
        [InlineData("name=abc", "A single argument")]
        [InlineData("pipeBaseName=", "has no value")]
        public void Program_WithoutAPipeName_ExitsWithOne(string argument, string message)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Telerik.TestStudio.ImageProcessor.exe");

            var (exitCode, output) = ImageProcessorFixture.Run("mono", $"\"{exe}\" {argument}");

            Assert.Equal(1, exitCode);
            Assert.Contains(message, output);
        }
    }
}
