/*
 * Base for providers that load light run results for a date range, each identified by a key.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling.ReportingData
{
    public abstract class ReportingDataProviderBase
    {
        public ReportingDataProviderBase()
        {
            // Calls the abstract InitializeProvider from the base constructor, before any derived
            // constructor body runs, so overrides can rely only on field initializers.
            this.InitializeProvider();
        }

        protected abstract void InitializeProvider();

        public abstract IList<LightRunResult> Load(DateTime startDate, DateTime endDate);

        public abstract bool IsInitialized { get; }
        public abstract string Key { get; }
    }
}
