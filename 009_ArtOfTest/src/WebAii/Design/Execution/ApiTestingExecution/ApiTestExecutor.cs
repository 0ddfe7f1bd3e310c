/*
 * Runs an API test as a test step by starting an external runner console program with the project
 * folder, test key and variables as quoted command-line arguments. Before launch, each variable's
 * name and value are expanded through IVariableStore. While the runner's standard output is parsed
 * by ConsoleResultReader, set-variable messages write values back into the store and error
 * messages are collected. A nonzero exit code or any failure while running becomes an
 * ExecutionException that carries the collected messages and any standard-error text.
 * VariableStore implements the store over ExtractionDataStore and expands {{name}} placeholders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using ArtOfTest.Common.Design.UI;
using Telerik.TestStudio.Core.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Core;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Repository;

namespace ArtOfTest.WebAii.Design.Execution.ApiTestingExecution
{
    public class ApiTestExecutor
    {
        private readonly Log log;
        private readonly IVariableStore variableStore;
        /// <summary>
        /// Filled by OnReadErrorMessageHandler and read by GetErrorMessagesString; it is created
        /// once in the constructor and kept for the life of the executor.
        /// </summary>
        private IList<string> errorMessages;

        public ApiTestExecutor(Log log, IVariableStore variableStore)
        {
            this.log = log;
            this.variableStore = variableStore;
            errorMessages = new List<string>();
        }

        public void Execute(string testKey, IEnumerable<Variable> variables)
        {
            var projectPath = Path.Combine(ExecutionContext.Current.DeploymentDirectory, ApiTestingConstants.ApiTestsFolder);
            // Select is lazy, so the placeholders are only expanded when BuildProcessStartInfo
            // calls ToList.
            var resolvedVariables = ResolveAllVariables(variables);
            // This call is outside the try block, so the ExecutionException for a missing runner
            // reaches the caller as is, without the generic wrapping below.
            var startInfo = BuildProcessStartInfo(projectPath, testKey, resolvedVariables);

            var message = "Executing API Test as Step: '" + testKey + "', arguments: '" + startInfo.Arguments + "'";
            Console.WriteLine(message);
            log.WriteLine(message);

            var resultReader = new ConsoleResultReader(log);
            try
            {
                // The handlers are attached before the process starts so that no message is
                // missed, and they are always detached in finally.
                resultReader.ReadSetVariableMessage += OnReadSetVariableMessageHandler;
                resultReader.ReadErrorMessage += OnReadErrorMessageHandler;

                // Standard error is read in the background while standard output is read, then the
                // process is waited on; the runner's messages set variables while it runs.
                using (var process = Process.Start(startInfo))
                {
                    // Standard error is drained at the same time as standard output so the runner
                    // cannot block on a full error pipe.
                    var errorTask = process.StandardError.ReadToEndAsync();
                    resultReader.Read(process.StandardOutput);

                    // Result blocks until the runner closes standard error.
                    var errorOutput = errorTask.Result;
                    if (!string.IsNullOrEmpty(errorOutput))
                    {
                        Console.WriteLine(errorOutput);
                        log.WriteLine(errorOutput);
                    }

                    // Both streams are already drained at this point, so waiting cannot deadlock
                    // on a full pipe; ExitCode is only valid after the exit.
                    process.WaitForExit();

                    // Only the exit code decides failure. Standard-error text with exit code 0 is
                    // logged but does not fail the step.
                    if (process.ExitCode != 0)
                    {
                        var failureMessage = "API test execution failed." + GetErrorMessagesString();
                        if (!string.IsNullOrEmpty(errorOutput))
                        {
                            failureMessage = failureMessage + Environment.NewLine + "Error: " + errorOutput;
                        }

                        // Example: with the collected error "E1" and standard error "boom", the
                        // message reads "API test execution failed.", a newline, "Test error
                        // log:", newlines, "E1", a newline, then "Error: boom".
                        throw new ExecutionException(null, failureMessage);
                    }
                }
            }
            catch (ExecutionException)
            {
                // Rethrowing here keeps the exit-code failure from being wrapped again by the
                // general catch below.
                throw;
            }
            catch (Exception e)
            {
                // Other failures, such as Process.Start failing or the reader throwing, are
                // wrapped with the original exception as the inner exception.
                throw new ExecutionException(null, "Failed to execute API test." + GetErrorMessagesString(), e);
            }
            finally
            {
                resultReader.ReadSetVariableMessage -= OnReadSetVariableMessageHandler;
                resultReader.ReadErrorMessage -= OnReadErrorMessageHandler;
            }
        }

        private IEnumerable<Variable> ResolveAllVariables(IEnumerable<Variable> originalVariables)
        {
            if (originalVariables == null)
            {
                // A null list stays null, and GetVariablesString then adds no -v arguments.
                return null;
            }

            return originalVariables.Select(variable => new Variable
            {
                Name = variableStore.ResolveVariables(variable.Name),
                Value = variableStore.ResolveVariables(variable.Value)
            });
        }

        private void OnReadSetVariableMessageHandler(object sender, ReadMessageEventArgs args)
        {
            // A null value is stored as null, not as an empty string.
            variableStore.SetValue(args.VariableName, args.VariableValue?.ToString());

            var message = string.Format("Setting variable '{0}', value: '{1}'", args.VariableName, args.VariableValue);
            Console.WriteLine(message);
            log?.WriteLine(message);
        }

        private void OnReadErrorMessageHandler(object sender, ReadMessageEventArgs args)
        {
            errorMessages.Add(args.Message.ToString());
        }

        /// <summary>
        /// Returns an empty string when there are no errors, so the failure text stays a single
        /// sentence. Otherwise it returns a newline, "Test error log:", and each message preceded
        /// by a blank line.
        /// </summary>
        private string GetErrorMessagesString()
        {
            if (errorMessages.Count == 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            builder.AppendLine("");
            builder.Append("Test error log:");
            foreach (var errorMessage in errorMessages)
            {
                builder.AppendLine("");
                builder.AppendLine(errorMessage);
            }

            return builder.ToString();
        }

        private ProcessStartInfo BuildProcessStartInfo(string projectPath, string testKey, IEnumerable<Variable> variables)
        {
            var startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            // The runner is looked up relative to the folder of the executable of the current
            // process, not relative to the deployment directory.
            var runnerPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), @"ApiTesting\runnerconsole\Telerik.ApiTesting.Runner.exe");
            if (!File.Exists(runnerPath))
            {
                // An error dialog is shown before the exception is thrown.
                MessageBoxes.ShowErrorDialog("API test cannot be executed. Please make sure API tests are supported by your Test Studio edition.", MessageBoxButtons.OK);
                throw new ExecutionException(null, "Failed to execute API test. Telerik.ApiTesting.Runner.exe was not found.");
            }

            startInfo.FileName = runnerPath;

            var variablesString = GetVariablesString(variables != null ? variables.ToList() : null);
            // Example: a path P, test key K and one variable id=5 give: test --verbose-variables
            // -p "P" -t "K" -v "id=5".
            startInfo.Arguments = "test --verbose-variables -p " + QuoteArgument(projectPath) + " -t " + QuoteArgument(testKey) + variablesString;
            return startInfo;
        }

        private string GetVariablesString(IList<Variable> variables)
        {
            if (variables == null || variables.Count == 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            foreach (var variable in variables)
            {
                // Name and value are quoted together as one argument. A null value makes it
                // "name=".
                builder.Append(" -v " + QuoteArgument(variable.Name + "=" + variable.Value));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Produces one double-quoted argument under the Windows command-line escaping rules. Runs
        /// of backslashes are held back until the next character: before a quote they are doubled
        /// and one more backslash escapes the quote, before any other character they are written
        /// unchanged. Example: a\"b becomes "a\\\"b". Null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var builder = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (ch == '"')
                {
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    builder.Append('\\', backslashes);
                }

                builder.Append(ch);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so that they do not escape the closing quote.
            // Example: C:\dir\ becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }
    }

    internal class VariableStore : IVariableStore
    {
        private readonly Log log;

        /// <summary>
        /// Matches {{name}}, where name is one or more characters other than a closing brace.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex Regex = new System.Text.RegularExpressions.Regex(@"\{\{(?<name>[^\}]+)\}\}",
            System.Text.RegularExpressions.RegexOptions.Compiled);

        public VariableStore(Log log)
        {
            this.log = log;
        }

        public void SetValue(string variableName, string variableValue)
        {
            // Writes into ExtractionDataStore, the same store GetVariable reads from, so values
            // set by the runner are visible to later resolutions.
            ExtractionDataStore.SetValue(variableName, variableValue);
        }

        public string ResolveVariables(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var mathes = Regex.Matches(value);
            if (mathes.Count == 0)
            {
                return value;
            }

            // When the whole value is a single placeholder, the stored value is returned as is,
            // and that can be null. Placeholders embedded in other text are substituted into it
            // instead.
            if (mathes.Count == 1 && mathes[0].Length == value.Length)
            {
                var match = mathes[0];
                return GetVariable(match.Groups["name"]?.Value);
            }

            // Example: "{{host}}/api" with host stored as "srv" becomes "srv/api".
            return Regex.Replace(value, match => GetVariable(match.Groups["name"]?.Value));
        }

        private string GetVariable(string name)
        {
            try
            {
                var r = ExtractionDataStore.GetValue(name);
                if (r == null)
                {
                    return null;
                }

                var stringValue = r as string;
                // String values are resolved again, so a stored value that contains placeholders
                // is expanded too. Other types are converted with ToString.
                return stringValue != null ? ResolveVariables(stringValue) : r.ToString();
            }
            catch (ArgumentException ae)
            {
                // A lookup that throws ArgumentException is logged and resolves to an empty string
                // instead of failing the step.
                log.WriteLine("Failed to resolve variable '"+name+"'. "+ae.Message);
                return string.Empty;
            }
        }
    }
}
