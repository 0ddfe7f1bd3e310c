/*
 * Receives image-processing commands over a local pipe, decodes each JSON payload into a typed
 * command, runs the matching native OpenCV routine and sends the result back as JSON.
 * ProcessSpecificIncommingCommandAsync picks a handler by command type and wraps the handler's
 * JSON string in a response built from the incoming command. Each handler checks its inputs first.
 * If they are bad, it returns a result carrying InvalidParamsErrorCode without calling native
 * code. Valid requests run the blocking native call through Task.Run and serialize the result
 * struct it returns.
 */
using ArtOfTest.WebAii.ImageProcessing.Commands;
using ArtOfTest.WebAii.ImageProcessing.Structs;
using ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators;
using Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.ImageProcessor.OpenCV;
using System;
using System.Threading.Tasks;
using ArtOfTest.Common;

namespace Telerik.TestStudio.ImageProcessor.Communication
{
    internal class ImageProcessorPipeClient : BasePipeCommunicationLayer, IImageProcessorPipeClient
    {
        /// <summary>
        /// Written into a result whenever a request fails a handler's input checks; in that case no
        /// native call is made.
        /// </summary>
        private const int InvalidParamsErrorCode = -2;

        public ImageProcessorPipeClient(IPipeCommunicator<LocalPipeCommand> pipeCommunicator, ISerializerService serializerService, IProcessKeepAliveTaskProvider processKeepAliveTaskProvider, string pipeBaseName)
            : base(pipeCommunicator, serializerService, processKeepAliveTaskProvider, pipeBaseName)
        {
        }

        /// <summary>
        /// Each case awaits its handler and passes the returned JSON string to
        /// command.CreateResponse. An unknown command type throws ArgumentException instead of
        /// producing a response.
        /// </summary>
        protected override async Task<LocalPipeCommand> ProcessSpecificIncommingCommandAsync(LocalPipeCommand command)
        {
            switch (command.CommandType)
            {
                case PipeCommandType.ImageProcessorMatchTemplate:
                    return command.CreateResponse(await MatchTemplate(command.Data));
                case PipeCommandType.ImageProcessorFindAllMatches:
                    return command.CreateResponse(await FindAllMatches(command.Data));
                case PipeCommandType.ImageProcessorCompareImages:
                    return command.CreateResponse(await CompareImages(command.Data));
                case PipeCommandType.ImageProcessorCompareImageBytes:
                    return command.CreateResponse(await CompareImageBytes(command.Data));

                case PipeCommandType.ImageProcessorFindAllMatchesByte:
                    return command.CreateResponse(await FindAllMatchesByte(command.Data));
                default:
                    throw new ArgumentException($"Not supported command type: {command.CommandType}");
            }
        }

        private async Task<string> MatchTemplate(string command)
        {
            var matchTemplateCommand = serializerService.DeserializeFromJSON<MatchTemplateCommand>(command, true);
            MatchResult bestMatch = new MatchResult();
            // A missing source or pattern path short-circuits with a new MatchResult whose only
            // assigned field is errorCode.
            if (string.IsNullOrEmpty(matchTemplateCommand.SourcePath) || string.IsNullOrEmpty(matchTemplateCommand.PatternPath))
            {
                bestMatch.errorCode = InvalidParamsErrorCode;
                return serializerService.SerializeToJSON(bestMatch, true);
            }
            var patternPath = matchTemplateCommand.PatternPath;
            var sourcePath = matchTemplateCommand.SourcePath;

            // Task.Run keeps the blocking native search off the awaiting pipe-handling code. There
            // is no try/catch here, so an exception from the native call propagates out of
            // ProcessSpecificIncommingCommandAsync.
            bestMatch = await Task.Run(()=> OpenCvMethods.FindBestMatch(sourcePath, patternPath));
            return serializerService.SerializeToJSON(bestMatch, true);
        }

        private async Task<string> FindAllMatches(string command)
        {
            var findAllMatchesCommand = serializerService.DeserializeFromJSON<FindAllMatchesCommand>(command, true);
            FindAllMatchesResult result = new FindAllMatchesResult();
            // Threshold is a percentage that must lie in 25..100 inclusive, so 24 or 101 is
            // rejected while 25 and 100 pass. On rejection an empty Match array is set, so the
            // reply still carries a matches list.
            if (findAllMatchesCommand.Threshold > 100 || findAllMatchesCommand.Threshold < 25 || string.IsNullOrEmpty(findAllMatchesCommand.SourcePath) || string.IsNullOrEmpty(findAllMatchesCommand.PatternPath))
            {
                result.matches = new Match[0];
                result.errorCode = InvalidParamsErrorCode;
                result.errorMessage = $"Wrong arguments. Threshold should be between {25} and {100}. SourcePath and PatternPath cannot be empty.";
                return serializerService.SerializeToJSON(result, true);
            }
            // The native call overwrites this through its out parameter. Because it is a local
            // captured by the lambda, the value written inside Task.Run is readable after the
            // await.
            var errorCode = -1;

            try
            {

                // Converts the percentage to the 0..1 scale passed to native code: 80 becomes 0.8,
                // and the accepted range maps to 0.25..1.0.
                double threshold = findAllMatchesCommand.Threshold / 100.0;
                var patternPath = findAllMatchesCommand.PatternPath;
                var sourcePath = findAllMatchesCommand.SourcePath;
                var matches = await Task.Run(() => OpenCvMethods.FindAllMatches(sourcePath, patternPath, threshold, out errorCode)); 
                result.matches = matches;
                result.errorCode = errorCode;
            }
            catch (Exception ex)
            {
                // Any exception from the native call or its marshaling becomes error code 999 plus
                // the exception's message, so the caller still receives a serialized result.
                result.errorCode = 999;
                result.errorMessage = ex.Message;
            }	

            return serializerService.SerializeToJSON(result, true);
        }


        private async Task<string> FindAllMatchesByte(string command)
        {
            var findAllMatchesCommand = serializerService.DeserializeFromJSON<FindAllMatchesByteCommand>(command, true);
            FindAllMatchesResult result = new FindAllMatchesResult();
            // These are the same checks as in FindAllMatches, applied to raw image bytes, so an
            // empty source or pattern array fails validation.
            if (findAllMatchesCommand.Threshold > 100 || findAllMatchesCommand.Threshold < 25 || findAllMatchesCommand.Source.Length == 0 || findAllMatchesCommand.Pattern.Length == 0)
            {
                result.matches = new Match[0];
                result.errorCode = InvalidParamsErrorCode;
                result.errorMessage = $"Wrong arguments. Threshold should be between {25} and {100}. SourcePath and PatternPath cannot be empty.";
                return serializerService.SerializeToJSON(result, true);
            }
            int errorCode = -1;

            try
            {
                double threshold = findAllMatchesCommand.Threshold / 100.0;
                var pattern = findAllMatchesCommand.Pattern;
                var source = findAllMatchesCommand.Source;
                // The sizes are taken from the arrays themselves rather than from the request, so
                // they always agree with the buffers handed to native code.
                var patternSize = (ulong)findAllMatchesCommand.Pattern.Length;
                var sourceSize = (ulong)findAllMatchesCommand.Source.Length;
                Match[] matches = await Task.Run(() => OpenCvMethods.FindAllMatches(source, pattern, sourceSize, patternSize, threshold, out errorCode));
                result.matches = matches;
                result.errorCode = errorCode;
            }
            catch (Exception ex)
            {
                result.errorCode = 999;
                result.errorMessage = ex.Message;
            }

            return serializerService.SerializeToJSON(result, true);
        }

        private async Task<string> CompareImages(string command)
        {
            var compareImagesCommand = serializerService.DeserializeFromJSON<CompareImagesCommand>(command, true);
            var compareResult = new CompareResult();
            // Both paths must be non-empty; otherwise a new CompareResult with only errorCode set
            // is returned.
            if (string.IsNullOrEmpty(compareImagesCommand.FirstImagePath) || string.IsNullOrEmpty(compareImagesCommand.SecondImagePath))
            {
                compareResult.errorCode = InvalidParamsErrorCode;
                return serializerService.SerializeToJSON(compareResult, true);
            }
            // As in MatchTemplate, the native comparison runs through Task.Run with no try/catch
            // around it.
            compareResult =  await Task.Run(()=> OpenCvMethods.CompareImages(compareImagesCommand.FirstImagePath, compareImagesCommand.SecondImagePath));
            return serializerService.SerializeToJSON(compareResult, true);
        }

        private async Task<string> CompareImageBytes(string command)
        {
            var compareImagesCommand = serializerService.DeserializeFromJSON<CompareImageBytesCommand>(command, true);
            var compareResult = new CompareResult();
            // Besides requiring non-empty buffers, each declared size must not exceed its array's
            // length. A FirstImageSize of 1024 with a 1000-byte array is rejected, while 1000 or
            // less passes.
            if ((compareImagesCommand.FirstImageBytes.Length == 0) || (compareImagesCommand.SecondImageBytes.Length == 0)
                || (compareImagesCommand.FirstImageSize > (ulong)compareImagesCommand.FirstImageBytes.Length)
                || (compareImagesCommand.SecondImageSize > (ulong)compareImagesCommand.SecondImageBytes.Length))
            {
                compareResult.errorCode = InvalidParamsErrorCode;
                return serializerService.SerializeToJSON(compareResult, true);
            }
            // The native comparison receives the declared sizes from the request, not the array
            // lengths.
            compareResult = await Task.Run(()=> OpenCvMethods.CompareImages(compareImagesCommand.FirstImageBytes, compareImagesCommand.SecondImageBytes, compareImagesCommand.FirstImageSize, compareImagesCommand.SecondImageSize));
            return serializerService.SerializeToJSON(compareResult, true);
        }
    }
}
