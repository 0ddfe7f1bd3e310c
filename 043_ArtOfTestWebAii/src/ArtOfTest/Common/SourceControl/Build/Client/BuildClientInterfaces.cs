using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.Common.SourceControl.Build.Client
{
  /// <summary>
  /// A build definition
  /// </summary>
  public interface IBuildDef
  {
    /// <summary>
    /// Queries the builds of this definition
    /// </summary>
    List<IBuildDet> QueryBuilds();

    /// <summary>
    /// Name of the definition
    /// </summary>
    string Name
    {
      get;
    }
  }

  /// <summary>
  /// Details of a build
  /// </summary>
  public interface IBuildDet
  {
    /// <summary>
    /// Kept as a string, so build numbers need not be numeric.
    /// </summary>
    string BuildNumber
    {
      get;
    }

    string Quality
    {
      get;
    }

    string RequestedBy
    {
      get;
    }

    /// <summary>
    /// Plain DateTime with no time zone stated; compare finish times only with values from the same
    /// source.
    /// </summary>
    DateTime FinishTime
    {
      get;
    }

    string Status
    {
      get;
    }

    string Flavor
    {
      get;
    }

    string Platform
    {
      get;
    }

    /// <summary>
    /// Gets the configuration summary
    /// </summary>
    IQueryable<IConfigSum> GetConfigSummary();

    /// <summary>
    /// Gets the test summary
    /// </summary>
    IQueryable<ITestSum> GetTestSummary();

    /// <summary>
    /// Gets the build steps
    /// </summary>
    IQueryable<IBuildSt> GetBuildSteps();
  }

  /// <summary>
  /// A step of a build
  /// </summary>
  public interface IBuildSt
  {
    int Id
    {
      get;
    }

    string Name
    {
      get;
    }

    DateTime StartTime
    {
      get;
    }

    DateTime FinishTime
    {
      get;
    }

    string Status
    {
      get;
    }

    string Message
    {
      get;
    }
  }

  /// <summary>
  /// Summary of a build configuration
  /// </summary>
  public interface IConfigSum
  {
    int Id
    {
      get;
    }

    string FullName
    {
      get;
    }

    string Flavor
    {
      get;
    }

    string Platform
    {
      get;
    }

    /// <summary>
    /// A list, unlike the queryable summaries on the build itself, so it is already materialised.
    /// </summary>
    List<ITestSum> TestSummary
    {
      get;
    }
  }

  /// <summary>
  /// A source control project
  /// </summary>
  public interface ISourceProject
  {
    string Name
    {
      get;
    }

    int Id
    {
      get;
    }
  }

  /// <summary>
  /// Summary of a test run
  /// </summary>
  public interface ITestSum
  {
    int Id
    {
      get;
    }

    string Name
    {
      get;
    }

    bool RunPassed
    {
      get;
    }

    string RunUser
    {
      get;
    }

    /// <summary>
    /// Failed and passed counts need not add up to the total; other outcomes may exist.
    /// </summary>
    int TestsFailed
    {
      get;
    }

    int TestsPassed
    {
      get;
    }

    int TestsTotal
    {
      get;
    }
  }
}
