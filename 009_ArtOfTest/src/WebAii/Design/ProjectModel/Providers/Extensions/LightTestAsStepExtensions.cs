using System;
using System.Linq;
using ArtOfTest.Common.Design;
using Autofac;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions
{
    public static class LightTestAsStepExtensions
    {
        internal static ILifetimeScope ScopedContainer { get; set; }

        private static LightTestsProvider LightTestsProvider
        {
            get
            {
                // Without a scoped container the provider is null, so only the update method
                // guards against it; the two getters below would throw.
                if (ScopedContainer == null) return null;

                // A provider registered directly in the scoped container wins over the per-project
                // one keyed by the project file path.
                if (ScopedContainer.IsRegistered<LightTestsProvider>())
                    return ScopedContainer.Resolve<LightTestsProvider>();

                if (Orchestrator.Current != null)
                {
                    var projFile = Orchestrator.Current.Project.VsProjectPath;

                    return Orchestrator.Current.UIProject.GetProjectScope(projFile)
                                       .ResolveKeyed<LightTestsProvider>(projFile);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the referenced test in the extracted test as a step.
        /// </summary>
        /// <param name="lightTestAsStep"></param>
        /// <returns></returns>
        public static LightTest GetReferencedTest(this LightTestAsStepReference lightTestAsStep)
        {
            return LightTestsProvider.GetItem(lightTestAsStep.RefId);
        }

        /// <summary>
        /// Gets the test the test as a step was extracted from.
        /// </summary>
        /// <param name="lightTestAsStep"></param>
        /// <returns></returns>
        public static LightTest GetExtractedTest(this LightTestAsStepReference lightTestAsStep)
        {
            return LightTestsProvider.GetItem(lightTestAsStep.ExtractedFrom);
        }

        /// <summary>
        /// Changes the step order of the extracted test in all the TestAsStepReferences
        /// </summary>
        /// <param name="testPath"></param>
        /// <param name="stepId"></param>
        /// <param name="newOrder"></param>
        public static void UpdateTestAsStepReferencesStepOrder(this string testPath, Guid stepId, int newOrder)
        {
            // The getter resolves a provider on every access; a null result means no project is
            // loaded, so there is nothing to update.
            if (LightTestsProvider == null) return;

            // ToList snapshots the matches before the loop sets StepOrder on each of them.
            foreach (var r in LightTestsProvider.TestAsStepRefs.Where(r =>
                                                                      (r.ExtractedFrom == testPath &&
                                                                       r.StepId == stepId)).ToList())
            {
                r.StepOrder = newOrder;
            }
        }
    }
}
