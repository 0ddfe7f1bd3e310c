/*
 * Turns each image request into a JSON-serialized command object and sends it over the pipe as a
 * LocalPipeCommand of a dedicated type. It then awaits the reply and deserializes the reply's Data
 * into the result type. Path-based calls name image files for the other process, while byte-based
 * calls embed the image data in the JSON. Only outgoing requests with replies are supported, and
 * any command arriving from the other side is rejected.
 */
using ArtOfTest.WebAii.ImageProcessing.Commands;
using ArtOfTest.WebAii.ImageProcessing.Structs;
using ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators;
using Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators;
using Telerik.TestStudio.Interfaces.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

#pragma warning disable 1591

namespace ArtOfTest.WebAii.ImageProcessing
{
    /// <summary>
    /// Handles pipe communication with the image processor.
    /// </summary>
    internal class ImageProcessorPipeServer : BasePipeCommunicationLayer
    {
        public ImageProcessorPipeServer(IPipeCommunicator<LocalPipeCommand> pipeCommunicator, ISerializerService serializerService, string pipeBaseName)
            : base(pipeCommunicator, serializerService, null, pipeBaseName)
        {
        }

        /// <summary>
        /// Match requests use a timeout value of 60000, the same as the compare calls, while both
        /// find-all calls use 50000.
        /// </summary>
        public async Task<MatchResult> MatchTemplate(string sourcePath, string TemplatePath)
        {
            var cmd = new MatchTemplateCommand
            {
                SourcePath = sourcePath,
                PatternPath = TemplatePath
            };

            // The controller hands this same serializer to the communicator, so requests and
            // replies go through one JSON serializer.
            var serializedCommand = serializerService.SerializeToJSON(cmd);

            var sendMatchCommand = new LocalPipeCommand(PipeCommandType.ImageProcessorMatchTemplate)
            {
                Data = serializedCommand
            };

            // Awaits the reply to this command; the second argument is the timeout value handed to
            // the communicator.
            var matchCommand = await pipeCommunicator.SendCommandAsync(sendMatchCommand, 60000);

            return serializerService.DeserializeFromJSON<MatchResult>(matchCommand.Data);
        }

        /// <summary>
        /// The threshold is passed through as given, with no check against ImageProcessingLimits.
        /// </summary>
        public async Task<FindAllMatchesResult> FindAllMatches(string sourcePath, string TemplatePath, double threshold)
        {
            var cmd = new FindAllMatchesCommand
            {
                SourcePath = sourcePath,
                PatternPath = TemplatePath,
                Threshold = threshold
            };

            var serializedCommand = serializerService.SerializeToJSON(cmd);

            var sendMatchCommand = new LocalPipeCommand(PipeCommandType.ImageProcessorFindAllMatches)
            {
                Data = serializedCommand
            };

            var matchCommand = await pipeCommunicator.SendCommandAsync(sendMatchCommand, 50000);

            return serializerService.DeserializeFromJSON<FindAllMatchesResult>(matchCommand.Data);
        }

        /// <summary>
        /// Json.NET writes byte arrays as base64 strings, so the images travel inside the JSON text
        /// and grow by about a third.
        /// </summary>
        public async Task<FindAllMatchesResult> FindAllMatches(byte[] source, byte[] template, double threshold)
        {
            var cmd = new FindAllMatchesByteCommand
            {
                Source = source,
                Pattern = template,
                Threshold = threshold
            };

            var serializedCommand = serializerService.SerializeToJSON(cmd);

            var sendMatchCommand = new LocalPipeCommand(PipeCommandType.ImageProcessorFindAllMatchesByte)
            {
                Data = serializedCommand
            };

            var matchCommand = await pipeCommunicator.SendCommandAsync(sendMatchCommand, 50000);

            return serializerService.DeserializeFromJSON<FindAllMatchesResult>(matchCommand.Data);
        }

        /// <summary>
        /// Sends a <see cref="LocalPipeCommand"/> with type <see cref="PipeCommandType.ImageProcessorCompareImages"/>.
        /// </summary>
        public async Task<CompareResult> CompareImages(string firstImagePath, string secondImagePath)
        {
            var cmd = new CompareImagesCommand
            {
                FirstImagePath = firstImagePath,
                SecondImagePath = secondImagePath
            };

            var serializedCommand = serializerService.SerializeToJSON(cmd);

            var sendMatchCommand = new LocalPipeCommand(PipeCommandType.ImageProcessorCompareImages)
            {
                Data = serializedCommand
            };

            var matchCommand = await pipeCommunicator.SendCommandAsync(sendMatchCommand, 60000);

            return serializerService.DeserializeFromJSON<CompareResult>(matchCommand.Data);
        }

        /// <summary>
        /// Reading Length means that a null array throws a NullReferenceException here, before
        /// anything is sent.
        /// </summary>
        public async Task<CompareResult> CompareImage(byte[] firstImage, byte[] secondImage)
        {
            // The sizes are the array lengths, so a 2048-byte first image gives a FirstImageSize
            // of 2048.
            var cmd = new CompareImageBytesCommand
            {
                FirstImageBytes = firstImage,
                SecondImageBytes = secondImage,
                FirstImageSize = (ulong)firstImage.Length,
                SecondImageSize = (ulong)secondImage.Length
            };

            var serializedCommand = serializerService.SerializeToJSON(cmd);

            var sendMatchCommand = new LocalPipeCommand(PipeCommandType.ImageProcessorCompareImageBytes)
            {
                Data = serializedCommand
            };

            var compareResult = await pipeCommunicator.SendCommandAsync(sendMatchCommand, 60000);

            return serializerService.DeserializeFromJSON<CompareResult>(compareResult.Data);
        }

        /// <summary>
        /// Overrides the base layer's handling of incoming commands: any command type that reaches
        /// it is rejected with an ArgumentException that names the type.
        /// </summary>
        protected override Task<LocalPipeCommand> ProcessSpecificIncommingCommandAsync(LocalPipeCommand commandToProcess)
        {
            // Client currently does not handle any responses from the image processor server process
            throw new ArgumentException($"Not supported command type: {commandToProcess.CommandType}");
        }
    }
}
