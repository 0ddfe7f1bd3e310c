/*
 * Launches the external image processor executable on first use of the class and keeps one shared
 * pipe server connected to it, and every image operation is forwarded through that server. Start
 * picks a unique pipe name, passes it to the child process on its command line, adds the process
 * to a native job, and only then creates and connects the server on that name. The async methods
 * just await the matching pipe server call, so they all depend on the static constructor having
 * succeeded.
 */
using ArtOfTest.Common;
using Telerik.TestingFramework.Interop;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using ArtOfTest.WebAii.ImageProcessing;
using ArtOfTest.WebAii.ImageProcessing.Structs;
using ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators;
using ArtOfTest.WebAii.Core;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.ImageProcessing
{
    /// <summary>
    /// Starts and interacts with the image processor process.
    /// </summary>
    internal static class ImageProcessorController
    {
        private const string PipeNamePrefix = "ImageProcessor";
        private const string PipeBaseNameArgumentName = "pipeBaseName";
        private const string ImageProcessorFileName = "Telerik.TestStudio.ImageProcessor.exe";

        private static ImageProcessorPipeServer pipeServer;
        private static NativeJob nativeJob;

        /// <summary>
        /// Starts the pipe server.
        /// </summary>
        static ImageProcessorController()
        {
            // This runs once per application domain, before first use. If Start throws, every
            // later use of the class fails with a TypeInitializationException.
            Start();
        }

        private static void Start()
        {
            var serializerService = new ImageProcessorSerializerService();
            var pipeCommunicator = new PipeCommunicatorServer<LocalPipeCommand>(serializerService);

            // A fresh GUID makes the name unique for each launch: ImageProcessor, a dash and the
            // GUID, passed to the child as pipeBaseName with the name in quotes.
            var pipeName = $"{PipeNamePrefix}-{Guid.NewGuid().ToString()}";
            var arguments = $"{PipeBaseNameArgumentName}=\"{pipeName}\"";

            // The executable is taken from the Bin folder under the framework install path and is
            // started without a shell or a window.
            var backgroundHostProcess = Process.Start(new ProcessStartInfo(Path.Combine(
                        Path.Combine(RegistryConstants.FrameworkInstallPath, "Bin"), ImageProcessorFileName), arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            });

            nativeJob = new NativeJob("Image_Processor_Job");
            nativeJob.AddProcess(backgroundHostProcess);

            // The server uses the same name that the child process was given, so both ends meet on
            // one pipe.
            pipeServer = new ImageProcessorPipeServer(pipeCommunicator, serializerService, pipeName);
            pipeServer.Connect();
        }

        /// <summary>
        /// Finds a template within a bigger image.
        /// </summary>
        internal static async Task<MatchResult> MatchTemplateAsync(string sourcePath, string templatePath)
        {
            return await pipeServer.MatchTemplate(sourcePath, templatePath);
        }

        internal static async Task<FindAllMatchesResult> FindAllMatchesAsync(string sourcePath, string templatePath, double threshold)
        {
            return await pipeServer.FindAllMatches(sourcePath, templatePath, threshold);
        }

        internal static async Task<FindAllMatchesResult> FindAllMatchesAsync(byte[] source, byte[] template, double threshold)
        {
            return await pipeServer.FindAllMatches(source, template, threshold);
        }

        /// <summary>
        /// Compares two images
        /// </summary>
        internal static async Task<CompareResult> CompareImagesAsync(string firstimagePath, string secondImagePath)
        {
            return await pipeServer.CompareImages(firstimagePath, secondImagePath);
        }


        /// <summary>
        /// Compares two images
        /// </summary>
        internal static async Task<CompareResult> CompareImageAsync(byte[] firstimage, byte[] secondImage)
        {
            return await pipeServer.CompareImage(firstimage, secondImage);
        }
    }
}
