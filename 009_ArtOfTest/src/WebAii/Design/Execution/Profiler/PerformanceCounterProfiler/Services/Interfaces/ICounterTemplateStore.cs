/*
 * Gives the performance counter templates on offer and accepts a set of templates to store.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Services.Interfaces
{ 
    public interface ICounterTemplateStore
    {
        IEnumerable<IPerformanceCounterTemplate> AvailableTemplates { get; }

        /// <summary>
        /// Takes a whole sequence of templates in one call.
        /// </summary>
        void StoreTemplates(IEnumerable<IPerformanceCounterTemplate> templatesToStore);
    }
}
