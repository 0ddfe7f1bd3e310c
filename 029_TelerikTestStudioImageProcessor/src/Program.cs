/*
 * Entry point of the image-processor process. It reads the pipe base name from the command line,
 * connects an ImageProcessorPipeClient through a pipe communicator, and then blocks on the
 * keep-alive task until that task completes. Argument errors end the process with exit code 1
 * before any pipe object is created.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ImageProcessing;
using ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators;
using Telerik.TestStudio.ImageProcessor.Communication;
using System;


namespace Telerik.TestStudio.ImageProcessor
{
    internal class Program
    {
        private const string PipeBaseNameArgument = "pipeBaseName";
        private static string pipeBaseName;

        /// <summary>
        /// Only logs the exception through TraceInfo, and ignores exception objects that are not
        /// Exception instances. Registering this handler does not stop the runtime from
        /// terminating.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                TraceInfo.ImageProcessing.ReportException((e.ExceptionObject as Exception), "Unhandled exception!");
            }
        }

        private static void Main(string[] args)
        {
            // Registered first so that failures during argument parsing or connection are also
            // logged.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // Must run before CreatePipeClient, which reads the static pipeBaseName that this call
            // sets.
            ParsePipeNameFromArguments(args);

            var processKeepAliveTaskProvider = new ProcessKeepAliveTaskProvider();
            using (var pipeCommunicator = new PipeCommunicatorClient<LocalPipeCommand>(new ImageProcessorSerializerService()))
            {
                using (var client = CreatePipeClient(pipeCommunicator, processKeepAliveTaskProvider))
                {
                    client.Connect();

                    // If the provider has no keep-alive task, the process returns at once and
                    // disposes the client and communicator. Otherwise it stays alive until the
                    // task ends.
                    var task = processKeepAliveTaskProvider.KeepAliveTask;
                    if (task == null)
                    {
                        return;
                    }

                    task.Wait();
                }
            }
        }

        private static void ParsePipeNameFromArguments(string[] args)
        {
            // The expected form is pipeBaseName=name, for example pipeBaseName=abc.
            string errorMessage = $"A single argument specifying a pipe base name is expected! Use \"{PipeBaseNameArgument}={{name}}\"";
            if (args.Length != 1)
            {
                Console.WriteLine(errorMessage);
                Environment.Exit(1);
            }

            // Splitting on every '=' means "pipeBaseName=a=b" yields three parts, and only "a" is
            // kept. The name comparison below is case-sensitive.
            var argumentAndValue = args[0].Split('=');

            if (!string.Equals(PipeBaseNameArgument, argumentAndValue[0]))
            {
                Console.WriteLine(errorMessage);
                Environment.Exit(1);
            }

            if (argumentAndValue.Length < 2 || string.IsNullOrEmpty(argumentAndValue[1]))
            {
                Console.WriteLine($"Parameter '{argumentAndValue[0]}' has no value. Exiting...");
                Environment.Exit(1);
            }

            pipeBaseName = argumentAndValue[1];
        }

        private static IImageProcessorPipeClient CreatePipeClient(PipeCommunicatorClient<LocalPipeCommand> pipeCommunicator, ProcessKeepAliveTaskProvider keepAliveTaskProvider)
        {
            // This is a second serializer instance, separate from the one given to the
            // communicator in Main.
            var serializerService = new ImageProcessorSerializerService();
            return new ImageProcessorPipeClient(pipeCommunicator, serializerService, keepAliveTaskProvider, pipeBaseName);
        }
    }
}
