/*
 * Reads test files saved as JSON and tallies their steps, both in total and by step kind, into
 * counters that accumulate across calls. TraceFiles feeds each path to CountTestSteps.
 * CountTestSteps flattens branch steps into one list, classifies each step by matching its __type
 * name against the loaded types, and returns the flat count. Counters are never reset, so an
 * instance's totals cover every file it has traced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.Tracking
{
	internal class JsonStepsTracer
	{
		public int TotalStepCount { get; private set; }

		public int LargestPerTestStepsCount { get; private set; }

		public int LogicalStepsCount { get; private set; }

		public int TestAsStepsCount { get; private set; }

		public int CodedStepsCount { get; private set; }

		public int ManualStepsCount { get; private set; }

		public int AnnotationStepsCount { get; private set; }

		public int ActionStepsCount { get; private set; }

		public int VerificationStepsCount { get; private set; }

		public int OtherStepsCount { get; private set; }

		/// <summary>
		/// A step whose __type matches no FullName here is still counted in the totals but in no
		/// per-kind counter.
		/// </summary>
		private IEnumerable<Type> _knownTypes = Loader.LoadedTypes;

		internal JsonStepsTracer()
		{
		}

		public void TraceFiles(IEnumerable<string> testPaths)
		{
			foreach (var testPath in testPaths)
			{
				var testStepsTotalCount = CountTestSteps(testPath);
				if (testStepsTotalCount > LargestPerTestStepsCount)
				{
					LargestPerTestStepsCount = testStepsTotalCount;
				}

				TotalStepCount += testStepsTotalCount;
			}
		}

		public int CountTestSteps(string filePath)
		{
			try
			{
				using (var fileReader = System.IO.File.OpenText(filePath))
				{
					var json = new JsonTextReader(fileReader);
					var testObject = JToken.ReadFrom(json);

					var testType = (TestType)(int)testObject["__value"]["TestType"];

					// Load and manual tests add zero steps and touch no per-kind counter.
					if (testType == TestType.Load || testType == TestType.Manual)
					{
						return 0;
					}

					var allTestSteps = testObject["__value"]["Steps"]["__value"].ToList();

					allTestSteps = PopulateStepsRecursive(allTestSteps);

					CountStepTypes(allTestSteps);

					return allTestSteps.Count;
				}
			}
			catch (Exception ex)
			{
				// Any read or parse failure, such as a missing key, is reported and counts as
				// zero. Per-kind increments made before the failure are kept.
				TraceInfo.TestStudio.ReportException(ex, null, new object[] { });
				return 0;
			}
		}

		/// <summary>
		/// Flattens the steps depth-first: each step is followed by the steps of each of its
		/// branches, taken from the branch token's last child. For example, A with one branch [B,
		/// C] followed by D gives A, B, C, D. Every step needs __value.Step.__value, or the lookup
		/// throws.
		/// </summary>
		protected static List<JToken> PopulateStepsRecursive(List<JToken> allTestSteps)
		{
			var res = new List<JToken>();
			allTestSteps.ForEach(js =>
			{
				res.Add(js);
				if (js["__value"]["Step"]["__value"]["Branches"] != null)
				{
					js["__value"]["Step"]["__value"]["Branches"].ToList().ForEach(branch =>
						res.AddRange(PopulateStepsRecursive(
							branch.Last["__value"]["StepList"]["__value"].ToList()
							)));
				}
			});
			return res;
		}

		protected void CountStepTypes(List<JToken> allSteps)
		{
			foreach (var token in allSteps)
			{
				var stepTypeContainer = token["__value"]?["Step"];
				if (stepTypeContainer == null)
				{
					continue;
				}

				var stepStringType = (stepTypeContainer["__type"]).ToString();
				var stepType = _knownTypes.FirstOrDefault(t => t.FullName == stepStringType);
				if (stepType == null)
				{
					continue;
				}

				SetProperCounter(stepType);
			}
		}

		/// <summary>
		/// Order matters: the logical check and the four exact types come before the general
		/// subclass checks. IsSubclassOf excludes the type itself, so a step typed exactly
		/// ActionDescriptor counts as Other.
		/// </summary>
		private void SetProperCounter(Type type)
		{
			if (type.IsSubclassOf(typeof(LogicalDescriptor)))
			{
				LogicalStepsCount++;
			}
			else if (type == typeof(ExecuteTestActionDescriptor))
			{
				TestAsStepsCount++;
			}
			else if (type == typeof(CodedStepDescriptor))
			{
				CodedStepsCount++;
			}
			else if (type == typeof(ManualStepActionDescriptor))
			{
				ManualStepsCount++;
			}
			else if (type == typeof(CustomAnnotationActionDescriptor))
			{
				AnnotationStepsCount++;
			}
			else if (type.IsSubclassOf(typeof(ActionDescriptor)))
			{
				ActionStepsCount++;
			}
			else if (type.IsSubclassOf(typeof(VerificationDescriptor)))
			{
				VerificationStepsCount++;
			}
			else
			{
				OtherStepsCount++;
			}
		}
	}
}
