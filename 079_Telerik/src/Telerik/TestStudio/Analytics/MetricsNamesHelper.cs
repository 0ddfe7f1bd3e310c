/*
 * Lists the products being measured and holds the metric name strings for the mobile and API
 * products. The API names carry an Api prefix, which keeps them apart from the general and mobile
 * names.
 */
namespace Telerik.TestStudio.Analytics
{
	internal enum Product
	{
		TestStudio,
		MobileStudio,
		ApiTesting
	}

	internal static class MobileMetricsNameHelper
	{
		//metric full names
		internal const string GENERAL_CREATE_PROJECT = "General.NumberOfProjects";
		/// <summary>
		/// Dotted names have the Feature.SubRoutine form that the two-part TrackFeature builds.
		/// </summary>
		internal const string STEP_BUILDER_ADD_STEP = "StepBuilder.AddStep";
		internal const string PROJECT_METRICS_NUM_OF_TESTS = "ProjectMetrics.NumOfTests";
		internal const string PROJECT_METRICS_AVG_STEPS_PER_TEST = "ProjectMetrics.AvgStepsPerTest";
		internal const string FIRST_TEST_RESULT = "FirstMobileTestResult";
		
	}

	internal static class ApiMetricsNameHelper
	{
		internal const string GENERAL_CREATE_PROJECT = "ApiGeneral.NumberOfProjects";
		internal const string PROJECT_METRICS_NUM_OF_TESTS = "ApiProjectMetrics.NumOfTests";
		internal const string PROJECT_METRICS_AVG_STEPS_PER_TEST = "ApiProjectMetrics.AvgStepsPerTest";
		internal const string FIRST_TEST_RESULT = "FirstApiTestResult";
		internal const string INSTALLER = "ApiInstaller";
	}
}
