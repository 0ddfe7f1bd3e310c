/*
 * Defines slim transport models that carry only a minimal set of named fields. Three of them
 * derive from LightTransportBase and read values from its inherited store by field name. Each
 * class lists its field names in a static MinimalFields array. LightTestListResultTransport
 * instead implements IDataTransport directly with ordinary auto-properties.
 */
using System;
using System.Dynamic;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
  public class LightRunResultTransport : LightTransportBase
  {
    /// <summary>
    /// A plain property that is neither read from the named-field store nor listed in
    /// MinimalFields.
    /// </summary>
    public Guid DispatchGroupId { get; set; }
    public const string PASSED_COUNT_FIELD = "PassedCount";
    public const string FAILED_COUNT_FIELD = "FailedCount";
    public const string NOT_RUN_COUNT_FIELD = "NotRunCount";

    public static readonly string[] MinimalFields = new string[]
    {
      PASSED_COUNT_FIELD,
      FAILED_COUNT_FIELD,
      NOT_RUN_COUNT_FIELD
    };

    public int PassedCount
    {
      get
      {
        // The stored entry is unboxed with a direct cast, so it must be a boxed int. A long or any
        // other numeric type would fail the cast.
        return (int) __value[PASSED_COUNT_FIELD];
      }
    }

    public int FailedCount
    {
      get
      {
        return (int)__value[FAILED_COUNT_FIELD];
      }
    }

    public int NotRunCount
    {
      get
      {
        return (int)__value[NOT_RUN_COUNT_FIELD];
      }
    }
  }

  public class LightTestListTransport : LightTransportBase
  {
    public const string ID_FIELD_NAME = "Id";
    public const string TEST_LIST_NAME_FIELD_NAME = "TestListName";

    /// <summary>
    /// Id is listed even though this class exposes no accessor for it, only TestListName.
    /// </summary>
    public static readonly string[] MinimalFields = new string[]
    {
      ID_FIELD_NAME,
      TEST_LIST_NAME_FIELD_NAME,
    };

    public string TestListName {
      // Reads the value through the base class's PropertyAsType rather than a direct cast.
      get { return this.PropertyAsType<string>(TEST_LIST_NAME_FIELD_NAME); }
    }

    /// <summary>
    /// Like DispatchGroupId, this is an ordinary property outside the named-field store and
    /// MinimalFields.
    /// </summary>
    public Guid ProjectId { get; set; }
  }

  public class LightProjectTransport : LightTransportBase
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
  }

  public class LightTestListResultTransport : IDataTransport
  {
    public const string ID_FIELD_NAME = "Id";
    public const string START_TIME_FIELD = "StartTime";
    public const string IS_PASSED_FIELD = "IsPassed";
    public const string IS_FINISHED_FIELD = "IsFinished";
    public const string TEST_LIST_ID_FIELD = "TestListId";
    public const string TEST_LIST_NAME_FIELD = "TestListName";

    /// <summary>
    /// Each name matches one of the auto-properties declared below.
    /// </summary>
    public static readonly string[] MinimalFields = new string[]
    {
      ID_FIELD_NAME,
      START_TIME_FIELD,
      IS_PASSED_FIELD,
      IS_FINISHED_FIELD,
      TEST_LIST_ID_FIELD,
      TEST_LIST_NAME_FIELD,
    };

    public Guid Id { get; set; }
    public DateTime StartTime { get; set; }
    public bool IsPassed { get; set; }
    public bool IsFinished { get; set; }
    public Guid TestListId { get; set; }
    public string TestListName { get; set; }
  }
}
