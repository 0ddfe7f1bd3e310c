namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Execution type
    /// </summary>
	public enum ExecutionType
	{
		/// <summary>
		/// Implicit values follow declaration order; append new kinds at the end.
		/// </summary>
		QuickExecution,
		RunToStepExecution,
		RunFromStepExecution,
		RunSelectedExecution,
		VisualStudioExecution,
        ManualExecution,
        Recapture,
        /// <summary>
        /// A run that prepares a test for maintenance: data-driven tests use their first data row only.
        /// </summary>
        MaintenancePrep
	}
}
