// Stands in for the older IDE's test framework (Microsoft.VisualStudio.TestTools.Common, .Exceptions and .Vsip),
// which no package serves: the test element, test type and id, deployment items, the test-type provider (tip)
// contract, test results and the package registration attributes of a test type, with the members 012's test
// type uses. The IDE itself (which loads tips, runs tests and writes registrations) can't be had.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Microsoft.VisualStudio.TestTools.Common.Xml;

namespace Microsoft.VisualStudio.TestTools.Common
{
	/// <summary>Identifies a test.</summary>
	[Serializable]
	public class TestId
	{
		public TestId(Guid id) { Id = id; }

		public Guid Id { get; }

		public override bool Equals(object obj) { return obj is TestId other && other.Id == Id; }

		public override int GetHashCode() { return Id.GetHashCode(); }

		public static bool operator ==(TestId a, TestId b) { return Equals(a, b); }

		public static bool operator !=(TestId a, TestId b) { return !Equals(a, b); }
	}

	/// <summary>Identifies one execution of a test within a run.</summary>
	[Serializable]
	public class TestExecId
	{
		public TestExecId(Guid id) { Id = id; }

		public TestExecId() : this(Guid.NewGuid()) { }

		public Guid Id { get; }
	}

	/// <summary>Identifies a test type (the Guid under which the IDE registers its tip).</summary>
	[Serializable]
	public class TestType
	{
		public TestType(Guid id) { Id = id; }

		public Guid Id { get; }

		public override bool Equals(object obj) { return obj is TestType other && other.Id == Id; }

		public override int GetHashCode() { return Id.GetHashCode(); }
	}

	/// <summary>A file or folder copied beside the test before it runs.</summary>
	[Serializable]
	public class DeploymentItem
	{
		public DeploymentItem(string path, string outputDirectory)
		{
			Path = path;
			OutputDirectory = outputDirectory;
		}

		public string Path { get; }

		public string OutputDirectory { get; }
	}

	[Serializable]
	public class DeploymentItemCollection : List<DeploymentItem>
	{
	}

	/// <summary>Marks a field the test element store does not write.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class NonPersistableAttribute : Attribute
	{
	}

	/// <summary>The test project an element belongs to.</summary>
	[Serializable]
	public class ProjectData
	{
		public string ProjectName { get; set; }

		public string ProjectRelativePath { get; set; }
	}

	/// <summary>Receives warnings while tests load (the package only hands it on).</summary>
	public interface IWarningHandler
	{
	}

	/// <summary>A test as the IDE lists and runs it.</summary>
	public interface ITestElement : ICloneable
	{
		TestId Id { get; }

		string Name { get; }

		string Storage { get; }

		TestType TestType { get; }

		string Adapter { get; }
	}

	/// <summary>Base of a test type's element: its identity, storage, run properties and deployment items.</summary>
	[Serializable]
	public abstract class TestElement : ITestElement, IXmlTestStore
	{
		protected string m_name;
		protected string m_description;
		protected string m_owner;
		protected string m_storage;
		protected TestId m_id;
		protected int m_priority;
		protected int m_timeout;
		protected bool m_enabled = true;
		protected TestExecId m_executionId = new TestExecId();
		protected DeploymentItemCollection m_deploymentItems = new DeploymentItemCollection();

		protected TestElement()
		{
			m_id = new TestId(Guid.NewGuid());
		}

		protected TestElement(string name, string description, string storage) : this()
		{
			m_name = name;
			m_description = description;
			m_storage = storage;
		}

		protected TestElement(TestElement copy)
		{
			m_name = copy.m_name;
			m_description = copy.m_description;
			m_owner = copy.m_owner;
			m_storage = copy.m_storage;
			m_id = copy.m_id;
			m_priority = copy.m_priority;
			m_timeout = copy.m_timeout;
			m_enabled = copy.m_enabled;
			m_executionId = copy.m_executionId;
			m_deploymentItems = new DeploymentItemCollection();
			m_deploymentItems.AddRange(copy.m_deploymentItems);
			ProjectData = copy.ProjectData;
		}

		public TestId Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public virtual string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public virtual string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public virtual string Owner
		{
			get { return m_owner; }
			set { m_owner = value; }
		}

		public int Priority
		{
			get { return m_priority; }
			set { m_priority = value; }
		}

		public string Storage
		{
			get { return m_storage; }
			set { m_storage = value; }
		}

		public ProjectData ProjectData { get; set; }

		public virtual DeploymentItemCollection DeploymentItems
		{
			get { return m_deploymentItems; }
		}

		/// <summary>The deployment items as the property grid edits them, one path each.</summary>
		public virtual string[] DeploymentItemsEditable
		{
			get
			{
				List<string> paths = new List<string>();
				foreach (DeploymentItem item in m_deploymentItems)
					paths.Add(item.Path);
				return paths.ToArray();
			}
			set { m_deploymentItems = GetDeploymentItemsFromEditableItems(value); }
		}

		protected static DeploymentItemCollection GetDeploymentItemsFromEditableItems(string[] items)
		{
			DeploymentItemCollection result = new DeploymentItemCollection();
			if (items != null)
			{
				foreach (string item in items)
				{
					if (!string.IsNullOrEmpty(item))
						result.Add(new DeploymentItem(item, string.Empty));
				}
			}
			return result;
		}

		public abstract bool ReadOnly { get; set; }

		public abstract TestType TestType { get; }

		public abstract object Clone();

		public abstract string Adapter { get; }

		public abstract bool CanBeAggregated { get; }

		public abstract bool IsLoadTestCandidate { get; }

		public abstract string ControllerPlugin { get; }

		/// <summary>Reads the element's common properties from its element of the test list file.</summary>
		public virtual void Load(XmlElement element, XmlTestStoreParameters parameters)
		{
			m_name = element.GetAttribute("name");
			m_storage = element.GetAttribute("storage");
			string id = element.GetAttribute("id");
			if (id.Length > 0)
				m_id = new TestId(new Guid(id));
			string priority = element.GetAttribute("priority");
			if (priority.Length > 0)
				m_priority = int.Parse(priority);
		}

		/// <summary>Writes the element's common properties to its element of the test list file.</summary>
		public virtual void Save(XmlElement element, XmlTestStoreParameters parameters)
		{
			element.SetAttribute("name", Name);
			element.SetAttribute("storage", Storage);
			element.SetAttribute("id", Id.Id.ToString());
			element.SetAttribute("priority", Priority.ToString());
		}
	}

	/// <summary>What the IDE gives a tip when it makes one.</summary>
	public interface ITmi
	{
	}

	/// <summary>A message about a test's run that comes back from the run's agent.</summary>
	[Serializable]
	public class TestResultMessage
	{
		public TestResultMessage()
		{
		}

		public TestResultMessage(string computerName, Guid runId)
		{
			ComputerName = computerName;
			Id = new TestResultId(runId);
		}

		public string ComputerName { get; protected set; }

		public TestResultId Id { get; protected set; }
	}

	[Serializable]
	public class TestResultId
	{
		public TestResultId(Guid runId) { RunId = runId; }

		public Guid RunId { get; }
	}

	public enum TestOutcome
	{
		Error, Failed, Timeout, Aborted, Inconclusive, PassedButRunAborted, NotRunnable, NotExecuted, Disconnected,
		Warning, Passed, Completed, InProgress, Pending
	}

	/// <summary>The result of one test's run: outcome, times, error and text messages; stored in the run's result file.</summary>
	[Serializable]
	public class TestResult : TestResultMessage, ICloneable, IXmlTestStore
	{
		private readonly List<string> _textMessages = new List<string>();

		public TestResult()
		{
		}

		public TestResult(string computerName, Guid runId, ITestElement test) : base(computerName, runId)
		{
			Test = test;
		}

		protected TestResult(TestResult copy) : base(copy.ComputerName, copy.Id == null ? Guid.Empty : copy.Id.RunId)
		{
			Test = copy.Test;
			Outcome = copy.Outcome;
			StartTime = copy.StartTime;
			EndTime = copy.EndTime;
			Duration = copy.Duration;
			ErrorMessage = copy.ErrorMessage;
			_textMessages.AddRange(copy._textMessages);
		}

		public ITestElement Test { get; private set; }

		public TestOutcome Outcome { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		public TimeSpan Duration { get; set; }

		public string ErrorMessage { get; set; }

		public string[] TextMessages { get { return _textMessages.ToArray(); } }

		public void AddTextMessage(string text)
		{
			_textMessages.Add(text);
		}

		public virtual object Clone()
		{
			return new TestResult(this);
		}

		/// <summary>Reads the outcome and the error message from the result's element of the result file.</summary>
		public virtual void Load(XmlElement element, XmlTestStoreParameters parameters)
		{
			string outcome = element.GetAttribute("outcome");
			if (outcome.Length > 0)
				Outcome = (TestOutcome)Enum.Parse(typeof(TestOutcome), outcome);
			ErrorMessage = element.GetAttribute("errorMessage");
		}

		/// <summary>Writes the outcome and the error message to the result's element of the result file.</summary>
		public virtual void Save(XmlElement element, XmlTestStoreParameters parameters)
		{
			element.SetAttribute("outcome", Outcome.ToString());
			if (ErrorMessage != null)
				element.SetAttribute("errorMessage", ErrorMessage);
		}
	}

	/// <summary>Thrown where the test framework's data is not what it expects.</summary>
	[Serializable]
	public class EqtDataException : Exception
	{
		public EqtDataException(string message) : base(message) { }
	}

	/// <summary>A test type's provider: loads its tests from files, saves them, and merges their results.</summary>
	public interface ITip : IDisposable
	{
		TestType TestType { get; }

		ICollection Load(string location, ProjectData projectData, IWarningHandler warningHandler);

		void Save(ITestElement[] tests, string location, ProjectData projectData);

		TestResult MergeResults(TestResult inMemory, TestResultMessage fromTheWire);

		void Unload(string location, IWarningHandler warningHandler);

		void Reset();

		void BeforeRemoveTestRun(Guid runId);
	}
}

namespace Microsoft.VisualStudio.TestTools.Exceptions
{
	/// <summary>Thrown by a tip that can't load a test.</summary>
	[Serializable]
	public class InvalidTestObjectException : Exception
	{
		public InvalidTestObjectException() { }

		public InvalidTestObjectException(string message) : base(message) { }
	}

	/// <summary>Thrown by a tip whose test file is missing or can't be read (the message names the file or the cause).</summary>
	[Serializable]
	public class ErrorReadingStorageException : Exception
	{
		public ErrorReadingStorageException(string message) : base(message) { }
	}
}

namespace Microsoft.VisualStudio.TestTools.Vsip
{
	/// <summary>Registers a package's test type: its element, tip and editor factory, file extensions and resources.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RegisterTestTypeAttribute : Attribute
	{
		public RegisterTestTypeAttribute(Type testElement, Type tip, Type editorFactory, int nameId, string[] extensions,
			int[] iconIds, int iconId, int helpId)
		{
			TestElement = testElement;
			Tip = tip;
			EditorFactory = editorFactory;
			NameId = nameId;
			Extensions = extensions;
			IconIds = iconIds;
			IconId = iconId;
			HelpId = helpId;
		}

		public Type TestElement { get; }
		public Type Tip { get; }
		public Type EditorFactory { get; }
		public int NameId { get; }
		public string[] Extensions { get; }
		public int[] IconIds { get; }
		public int IconId { get; }
		public int HelpId { get; }
	}

	/// <summary>Registers the service a package offers for its test type.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class ProvideServiceForTestTypeAttribute : Attribute
	{
		public ProvideServiceForTestTypeAttribute(Type testElement, Type service)
		{
			TestElement = testElement;
			Service = service;
		}

		public Type TestElement { get; }
		public Type Service { get; }
	}
}
