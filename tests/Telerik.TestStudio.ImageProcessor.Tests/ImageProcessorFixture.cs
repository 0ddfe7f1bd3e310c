using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using ArtOfTest.WebAii.ImageProcessing;
using Microsoft.Win32;

namespace Telerik.TestStudio.ImageProcessor.Tests
{
    /// <summary>
    /// The framework starts the image processor from its install folder's Bin, read from the registry: Mono keeps
    /// the registry as files under MONO_REGISTRY_PATH (a temp folder here), and Bin is a link to this test folder,
    /// where the processor and its native wrapper are built.
    /// </summary>
    public class ImageProcessorFixture : IDisposable
    {
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "imageprocessor-tests-" + Guid.NewGuid().ToString("N"));

        public ImageProcessorFixture()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            string installPath = Path.Combine(Root, "framework");
            Directory.CreateDirectory(installPath);
            Run("ln", $"-s \"{AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')}\" \"{Path.Combine(installPath, "Bin")}\"");
            string version = "WebAii " + new Version(ArtOfTest.Common.Design.VersionConstants.DesignerVersion).ToString(2);
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(@"SOFTWARE\Telerik\TestStudio\Frameworks\" + version))
            {
                key.SetValue("InstallPath", installPath);
            }
        }

        /// <summary>
        /// A picture of random coloured pixels (a made-up screen), saved as PNG.
        /// </summary>
        public string Noise(string name, int width, int height, int seed)
        {
            var random = new Random(seed);
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                        bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                return Save(bitmap, name);
            }
        }

        /// <summary>
        /// The part of a saved picture at (x, y), saved as PNG.
        /// </summary>
        public string Crop(string source, string name, int x, int y, int width, int height)
        {
            using (var bitmap = new Bitmap(source))
            using (var part = bitmap.Clone(new Rectangle(x, y, width, height), PixelFormat.Format24bppRgb))
            {
                return Save(part, name);
            }
        }

        /// <summary>
        /// A copy of a saved picture with a filled rectangle drawn over it, saved as PNG.
        /// </summary>
        public string WithBox(string source, string name, Rectangle box)
        {
            using (var bitmap = new Bitmap(source))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.FillRectangle(Brushes.Black, box);
                }
                return Save(bitmap, name);
            }
        }

        private string Save(Bitmap bitmap, string name)
        {
            string path = Path.Combine(Root, name);
            bitmap.Save(path, ImageFormat.Png);
            return path;
        }

        internal static (int ExitCode, string Output) Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        public void Dispose()
        {
            // The framework ends its image processor with the pipe's exit command (on Windows its job would end it too).
            var pipeServer = typeof(ImageProcessorController).GetField("pipeServer", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as ImageProcessorPipeServer;
            pipeServer?.ExitRemoteProcessAsync().Wait();
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
