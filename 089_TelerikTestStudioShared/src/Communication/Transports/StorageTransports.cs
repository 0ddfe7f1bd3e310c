using System;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
  /// <summary>
  /// The least a stored document is read with: its data id (the repository reads the document's storage id and
  /// metadata along with it), from the collection of the type it was asked for.
  /// </summary>
  public class MinimalTransport : LightTransportBase
  {
  }

  /// <summary>
  /// A test read from the tests collection for its id only: the project, path and kind of test it is looked up by.
  /// </summary>
  public class TestIdTransport : IDataTransport
  {
    public Guid Id { get; set; }

    public Guid ProjectId { get; set; }

    public string Path { get; set; }

    /// <summary>
    /// The test's kind as the stored test keeps it (ArtOfTest.Common.Design.Extensibility.TestType as a number).
    /// </summary>
    public int TestType { get; set; }
  }

  /// <summary>
  /// A project read from the projects collection for its id and name.
  /// </summary>
  public class ProjectNameTransport : IDataTransport
  {
    public Guid Id { get; set; }

    public string Name { get; set; }
  }

  /// <summary>
  /// A test read from the tests collection with its id and name only.
  /// </summary>
  public class LightTestTransport : LightTransportBase
  {
    public const string ID_FIELD_NAME = "Id";
    public const string NAME_FIELD_NAME = "Name";

    public static readonly string[] MinimalFields = new string[]
    {
      ID_FIELD_NAME,
      NAME_FIELD_NAME,
    };

    public string Name
    {
      get { return this.PropertyAsType<string>(NAME_FIELD_NAME); }
    }

    public Guid ProjectId { get; set; }
  }

  /// <summary>
  /// The pass and fail counts of one test list run, kept for charts over time.
  /// </summary>
  public class RunResultCountersTransport : IDataTransport
  {
    public Guid Id { get; set; }

    public Guid TestListId { get; set; }

    public DateTime StartTime { get; set; }

    public bool IsFinished { get; set; }

    public int PassedCount { get; set; }

    public int FailedCount { get; set; }
  }
}
