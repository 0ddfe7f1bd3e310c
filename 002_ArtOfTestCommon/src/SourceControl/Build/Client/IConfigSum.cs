/*
 * Summary of one build configuration, given by flavor and platform, holding the test summaries run
 * under it.
 */
using System.Collections.Generic;

namespace ArtOfTest.Common.SourceControl.Build.Client
{
    public interface IConfigSum
    {
        int Id { get; }
        string FullName { get; }
        string Flavor { get; }
        string Platform { get; }
        List<ITestSum> TestSummary { get; }
    }
}
