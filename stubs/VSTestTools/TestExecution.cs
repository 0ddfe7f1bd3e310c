// Stands in for the older IDE's test execution contracts (Microsoft.VisualStudio.TestTools.Execution and
// .TestAdapter), which no package serves: what a test type's adapter is handed when the IDE's run agent runs its
// tests (the run, its configuration and variables, the sink for results), with the members 012's adapter uses.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.Common;

namespace Microsoft.VisualStudio.TestTools.Common
{
	/// <summary>The run configuration (.testsettings) a run uses: deployment and each test type's own data.</summary>
	public class TestRunConfiguration
	{
		private readonly Dictionary<TestType, ITestTypeSpecificRunConfigurationData> _testTypeData =
			new Dictionary<TestType, ITestTypeSpecificRunConfigurationData>();

		public string RunDeploymentOutDirectory { get; set; }

		public bool IsDeploymentEnabled { get; set; } = true;

		/// <summary>The data the test type keeps in the configuration; null when it has none.</summary>
		public ITestTypeSpecificRunConfigurationData GetTestTypeSpecificData(TestType testType)
		{
			ITestTypeSpecificRunConfigurationData data;
			return _testTypeData.TryGetValue(testType, out data) ? data : null;
		}

		public void SetTestTypeSpecificData(TestType testType, ITestTypeSpecificRunConfigurationData data)
		{
			_testTypeData[testType] = data;
		}
	}

	/// <summary>One run of tests.</summary>
	public class TestRun
	{
		public TestRun(Guid id, TestRunConfiguration runConfiguration)
		{
			Id = id;
			RunConfiguration = runConfiguration;
		}

		public Guid Id { get; }

		public TestRunConfiguration RunConfiguration { get; }
	}

	public class TestRunConfig
	{
		public TestRunConfig(TestRun testRun) { TestRun = testRun; }

		public TestRun TestRun { get; }
	}
}

namespace Microsoft.VisualStudio.TestTools.Execution
{
	/// <summary>Named values the adapters of one run share.</summary>
	public class RunContextVariables
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public string GetStringValue(string name)
		{
			object value;
			return _values.TryGetValue(name, out value) ? value as string : null;
		}

		public int GetIntValue(string name)
		{
			object value;
			return _values.TryGetValue(name, out value) && value is int ? (int)value : 0;
		}

		public void AddIntValue(string name, int value) { _values[name] = value; }
	}

	/// <summary>What the run agent gives an adapter when the run starts.</summary>
	public interface IRunContext
	{
		TestRunConfig RunConfig { get; }

		RunContextVariables RunContextVariables { get; }
	}

	/// <summary>Takes the results an adapter reports, in order.</summary>
	public interface IResultSink
	{
		void AddResult(TestResultMessage result);
	}

	/// <summary>What the run agent gives an adapter with each test it runs.</summary>
	public interface ITestContext
	{
		IResultSink ResultSink { get; }
	}
}

namespace Microsoft.VisualStudio.TestTools.TestAdapter
{
	using Microsoft.VisualStudio.TestTools.Execution;

	/// <summary>A test type's adapter: runs its tests for the run agent.</summary>
	public interface ITestAdapter
	{
		void Initialize(IRunContext runContext);

		void ReceiveMessage(object obj);

		void PreTestRunFinished(IRunContext runContext);

		void Run(ITestElement testElement, ITestContext testContext);

		void Cleanup();

		void StopTestRun();

		void AbortTestRun();

		void PauseTestRun();

		void ResumeTestRun();
	}

	/// <summary>An adapter whose tests a load test may run.</summary>
	public interface ILoadTestAdapter : ITestAdapter
	{
		void LoadRun(ITestElement testElement, ITestContext testContext);
	}
}
