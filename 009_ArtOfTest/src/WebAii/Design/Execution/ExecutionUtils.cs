using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.ImageProcessing;
using ArtOfTest.WebAii.ImageProcessing.Structs;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The execution engine's helpers: the elements of a step found in the host of a run, the state
    /// of a host kept with a failure, the step a result belongs to and the message of a data
    /// iteration, the instance of a test's code-behind class, the search of the elements by their
    /// images and whether a test needs Silverlight.
    /// </summary>
    internal static class ExecutionUtils
    {
        /// <summary>
        /// The clauses of a find expression written as text the way FindExpression.StringRepresentation writes it:
        /// separated by commas, with "|" between the chains of a chained expression; blanks around a clause go.
        /// </summary>
        internal static string[] SplitFindExpression(string expression)
        {
            return expression.Split(',').Select(clause => clause.Trim()).Where(clause => clause.Length > 0).ToArray();
        }

        /// <summary>
        /// How often the elements are looked for again while a step waits for them.
        /// </summary>
        private const int FindRetryInterval = 100;

        /// <summary>
        /// An instance of the test's code-behind class (Test.TestClass) from the project's assembly
        /// (Test.TestAssembly) in the binaries folder; the class and its assembly go into the run's
        /// prolog (the initialization result). Throws when the assembly or the class is missing.
        /// </summary>
        internal static object CreateCodedTestInstance(Test test, TestResult initializationResult, string binariesFolder)
        {
            string assemblyPath = Path.Combine(binariesFolder, test.TestAssembly);
            if (!File.Exists(assemblyPath))
            {
                throw new FileNotFoundException(string.Format("The assembly '{0}' with the code behind of test '{1}' was not found. Build the project first.",
                    assemblyPath, test.Name), assemblyPath);
            }

            Type type = Assembly.LoadFrom(assemblyPath).GetType(test.TestClass, false);
            if (type == null)
            {
                throw new TypeLoadException(string.Format("The class '{0}' with the code behind of test '{1}' is not in '{2}'.",
                    test.TestClass, test.Name, assemblyPath));
            }

            initializationResult.AppendMessage(string.Format("Code behind: '{0}' from '{1}'.", type.FullName, assemblyPath));
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// The line a data-driven run writes before an iteration: its number (from 1) and the values
        /// of the row it runs with, e.g. "Iteration 2 (user = 'ann', pass = 'x')".
        /// </summary>
        internal static string GetDataIterationMessage(int dataRowIndex, DataRow row)
        {
            if (row == null)
            {
                return string.Format("Iteration {0}", dataRowIndex);
            }
            var values = row.Table.Columns.Cast<DataColumn>()
                .Select(column => string.Format("{0} = '{1}'", column.ColumnName, row[column]));
            return string.Format("Iteration {0} ({1})", dataRowIndex, string.Join(", ", values));
        }

        /// <summary>
        /// The step of the test that gave the result: the one with the result's run-time id, else the
        /// one at the result's index; null when the test has neither.
        /// </summary>
        internal static AutomationStep GetStepByAutomationStepResult(Test test, AutomationStepResult stepResult)
        {
            AutomationStep step = test.Steps.OfType<AutomationStep>().FirstOrDefault(s => s.RunTimeId == stepResult.RunTimeStepId);
            if (step == null && stepResult.TestStepIndex >= 0 && stepResult.TestStepIndex < test.Steps.Count)
            {
                step = test.Steps[stepResult.TestStepIndex] as AutomationStep;
            }
            return step;
        }

        /// <summary>
        /// The step at the (one-based) order among the steps of the test that ran it (testId, the result's TestId); null
        /// when the test is another one or has no step at that order.
        /// </summary>
        internal static AutomationStep LocateStepWithinTest(string testId, int order, Test test)
        {
            if (test == null || string.Compare(test.UniqueId.ToString(), testId, true) != 0)
            {
                return null;
            }
            return test.Steps.OfType<AutomationStep>().FirstOrDefault(s => s.Order == order);
        }

        /// <summary>
        /// Writes the details of a test's failure (the test, the failed step, the message shown to the user and the
        /// full exception) to a new text file in the folder, for a bug's attachment.
        /// </summary>
        internal static void ExportFailureDetailsToFile(TestResult testResult, ArtOfTest.Common.Design.Exceptions.ExecutionException exception,
            AutomationStep step, string folder, out string filePath)
        {
            WriteFailureDetails(testResult.TestName, step != null ? step.Description : null, exception, folder, out filePath);
        }

        /// <summary>
        /// Writes the details of a step's failure; without the step, the result's step description stands in.
        /// </summary>
        internal static void ExportFailureDetailsToFile(AutomationStepResult stepResult, ArtOfTest.Common.Design.Exceptions.ExecutionException exception,
            AutomationStep step, string folder, out string filePath)
        {
            WriteFailureDetails(stepResult.TestName, step != null ? step.Description : stepResult.StepDescription, exception, folder, out filePath);
        }

        private static void WriteFailureDetails(string testName, string stepDescription, ArtOfTest.Common.Design.Exceptions.ExecutionException exception,
            string folder, out string filePath)
        {
            filePath = Path.Combine(folder, "FailureDetails_" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".txt");
            var details = new System.Text.StringBuilder();
            details.AppendLine("Test: " + testName);
            if (!string.IsNullOrEmpty(stepDescription))
            {
                details.AppendLine("Failed step: " + stepDescription);
            }
            if (exception != null)
            {
                details.AppendLine("Failure: " + exception.FriendlyMessage());
                details.AppendLine();
                details.AppendLine(exception.ToString());
            }
            File.WriteAllText(filePath, details.ToString());
        }

        /// <summary>
        /// The state of the host kept with a failure: the page's DOM (for a browser, unless only the
        /// image is asked for) and the host's image (unless only the DOM is); null without a host.
        /// </summary>
        internal static AutomationHostState GetHostState(IAutomationHost host, BrowserStateCaptureMode mode)
        {
            if (host == null)
            {
                return null;
            }

            string dom = null;
            Browser browser = host as Browser;
            if (mode != BrowserStateCaptureMode.ImageOnly && browser != null)
            {
                dom = browser.ViewSourceString;
            }

            Image image = null;
            if (mode != BrowserStateCaptureMode.DomOnly)
            {
                image = host.Capture();
            }

            return new AutomationHostState(dom, image, mode, host.TechnologyType, string.Empty);
        }

        /// <summary>
        /// The state of the step's host, or of the run's active host when the step has none.
        /// </summary>
        internal static AutomationHostState GetHostState(IAutomationHost activeHost, IAutomationHost host, BrowserStateCaptureMode mode)
        {
            return GetHostState(host ?? activeHost, mode);
        }

        /// <summary>
        /// Looks once for each element of the step by its find expression (the one of the host's
        /// technology) in the host and then in its child hosts (frames, popups), and puts those found
        /// in the step's Targets under their keys. The result tells whether all were found, the first
        /// expression that was not, and the host the last element was found in.
        /// </summary>
        internal static ElementFindResult FindTargets(IAutomationHost host, AutomationDescriptor descriptor)
        {
            ElementFindResult result = new ElementFindResult(true, null, null);
            result.TargetHost = host;

            foreach (var pair in descriptor.ElementDescriptors)
            {
                FindExpressionElement expression = pair.Value.FindExpressionInfo;
                IAutomationHost foundIn;
                ITargetElement target = Locate(host, expression, out foundIn);
                if (target == null)
                {
                    result.Found = false;
                    result.Expression = expression;
                    result.ErrorMessage = string.Format("Unable to locate the element '{0}' by its find expression '{1}'.",
                        pair.Value.Name, expression);
                    return result;
                }

                descriptor.Targets[pair.Key] = target;
                result.TargetHost = foundIn;
            }

            return result;
        }

        /// <summary>
        /// Waits until all the elements of the step are found by their find expressions, for at most
        /// timeout milliseconds (one look when the step does not wait on its elements). An element
        /// that supports image capture is looked for by its image first when searchByImageFirst is
        /// set, and by its image when its find expression finds nothing.
        /// </summary>
        internal static ElementFindResult WaitForAllElements(IAutomationHost host, AutomationDescriptor descriptor, int timeout,
            int imageSearchTimeout, int imageSearchDelay, bool searchByImageFirst)
        {
            bool byImage = descriptor.TechnologyType.SupportsImageCapture();
            ElementFindResult result;
            if (byImage && searchByImageFirst)
            {
                result = new ElementFindResult();
                FindByImageIfElementNotFound(result, host, descriptor, imageSearchTimeout, imageSearchDelay);
                if (result.Found)
                {
                    return result;
                }
            }

            Stopwatch watch = Stopwatch.StartNew();
            result = FindTargets(host, descriptor);
            while (!result.Found && descriptor.WaitOnElements && watch.ElapsedMilliseconds < timeout)
            {
                Thread.Sleep(FindRetryInterval);
                if (host != null)
                {
                    host.EnsureStateIsCurrent();
                }
                result = FindTargets(host, descriptor);
            }

            if (!result.Found && byImage && !searchByImageFirst)
            {
                FindByImageIfElementNotFound(result, host, descriptor, imageSearchTimeout, imageSearchDelay);
            }

            return result;
        }

        /// <summary>
        /// When the step's elements were not found (result.Found is false), looks for them by their
        /// images: each element's first image search clause whose image is in the test's image store
        /// (Test.ElementImageStore) is matched, by the framework's image processor, against the host's
        /// image, after waiting delay milliseconds and again until timeout milliseconds pass. All found
        /// makes the result found by image (with the last clause and the host); an element without an
        /// image leaves the result as it was.
        /// </summary>
        internal static void FindByImageIfElementNotFound(ElementFindResult result, IAutomationHost host, AutomationDescriptor descriptor,
            int timeout, int delay)
        {
            if (result.Found || host == null || descriptor.OwnerTest == null || descriptor.ElementDescriptors.Count == 0)
            {
                return;
            }

            TestElementImageStore store = descriptor.OwnerTest.ElementImageStore;
            if (!store.GetAllKeys().Any())
            {
                store.Init();
            }

            var clauses = new List<KeyValuePair<ImageSearchClause, byte[]>>();
            foreach (var pair in descriptor.ElementDescriptors)
            {
                FindExpressionElement expression = pair.Value.FindExpressionInfo;
                ImageSearchClause clause = expression == null || expression.ImageSearchClauses == null ? null
                    : expression.ImageSearchClauses.FirstOrDefault(c => c != null && store.GetImageBytes(c.Image) != null);
                if (clause == null)
                {
                    return;
                }
                clauses.Add(new KeyValuePair<ImageSearchClause, byte[]>(clause, store.GetImageBytes(clause.Image)));
            }

            if (delay > 0)
            {
                Thread.Sleep(delay);
            }

            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                byte[] screen = CaptureHost(host);
                if (screen != null && clauses.All(c => IsImageOnScreen(screen, c.Value, c.Key)))
                {
                    result.Found = true;
                    result.FoundByImage = true;
                    result.ErrorMessage = null;
                    result.ImageCluase = clauses[clauses.Count - 1].Key;
                    result.TargetHost = host;
                    return;
                }

                if (watch.ElapsedMilliseconds >= timeout)
                {
                    return;
                }
                Thread.Sleep(FindRetryInterval);
                host.EnsureStateIsCurrent();
            }
        }

        /// <summary>
        /// Whether the run needs Silverlight: the test is of a Silverlight application, one of its
        /// steps has an element of Silverlight, or a test it runs as a step (read from the deployment
        /// folder) needs it. The kind of run does not change the answer.
        /// </summary>
        internal static bool TestRequiresSilverlight(Test test, string deploymentFolder, ExecutionType exeType)
        {
            return TestRequiresSilverlight(test, deploymentFolder, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        }

        private static bool TestRequiresSilverlight(Test test, string deploymentFolder, HashSet<string> visited)
        {
            if (test == null)
            {
                return false;
            }
            if (test.IsSilverlightApp)
            {
                return true;
            }

            foreach (AutomationStep step in test.Steps.OfType<AutomationStep>())
            {
                AutomationDescriptor descriptor = step.AutoStep;
                if (descriptor == null)
                {
                    continue;
                }
                if (descriptor.ElementDescriptors.Values.Any(e => e.TechnologyType == TechnologyType.Silverlight))
                {
                    return true;
                }

                ExecuteTestActionDescriptor testAsStep = descriptor as ExecuteTestActionDescriptor;
                if (testAsStep != null && !string.IsNullOrEmpty(testAsStep.TestPath) && !string.IsNullOrEmpty(deploymentFolder))
                {
                    string path = Path.Combine(deploymentFolder, testAsStep.TestPath);
                    if (visited.Add(path) && File.Exists(path)
                        && TestRequiresSilverlight(Project.LoadTest(path), deploymentFolder, visited))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static byte[] CaptureHost(IAutomationHost host)
        {
            using (Bitmap image = host.Capture())
            {
                if (image == null)
                {
                    return null;
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }

        private static bool IsImageOnScreen(byte[] screen, byte[] image, ImageSearchClause clause)
        {
            FindAllMatchesResult matches = ImageProcessorController.FindAllMatchesAsync(screen, image, clause.MatchThreshold).Result;
            return matches.errorCode == 0 && matches.matches != null && matches.matches.Length > clause.Index;
        }

        /// <summary>
        /// The element of the descriptor in the host or its child hosts, looked for once by its find expression (the
        /// element explorer's validation of a recorded element against the live host); null, with the reason in
        /// errorDetails, when none is found.
        /// </summary>
        internal static ITargetElement GetITargetElementFromDescriptor(IAutomationHost host, ElementDescriptor descriptor, out string errorDetails)
        {
            errorDetails = null;
            IAutomationHost foundIn;
            ITargetElement target = descriptor == null ? null : Locate(host, descriptor.FindExpressionInfo, out foundIn);
            if (target == null)
            {
                errorDetails = descriptor == null ? "No element to locate." : string.Format("Unable to locate the element '{0}' by its find expression '{1}'.",
                    descriptor.Name, descriptor.FindExpressionInfo);
            }
            return target;
        }

        internal static ITargetElement Locate(IAutomationHost host, FindExpressionElement expression, out IAutomationHost foundIn)
        {
            foundIn = null;
            if (host == null || expression == null)
            {
                return null;
            }

            foreach (var findExpression in expression.FindExpressions.Where(e => e.Key == host.TechnologyType))
            {
                ITargetElement target = host.LocateInHost(findExpression.Value.Clauses);
                if (target != null)
                {
                    foundIn = host;
                    return target;
                }
            }

            IAutomationHost[] children = host.GetChildHosts();
            if (children != null)
            {
                foreach (IAutomationHost child in children)
                {
                    ITargetElement target = Locate(child, expression, out foundIn);
                    if (target != null)
                    {
                        return target;
                    }
                }
            }

            return null;
        }
    }
}
