/*
 * Carries one test's run result as a light transport. TestResult is read through PropertyAsType
 * from the "TestResults" field, and MinimalFields names the Id and TestResults fields.
 * DispatchGroupId is a separate plain property.
 */
using ArtOfTest.WebAii.Design.Execution;
using System;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Repository
{
    public class LightRunResultSingleTestTransport : LightTransportBase
    {
        public const string ID_FIELD_NAME = "Id";
        public const string TESTRESULTS_FIELD_NAME = "TestResults";

        public static readonly string[] MinimalFields = new string[] { ID_FIELD_NAME, TESTRESULTS_FIELD_NAME };

        public TestResult TestResult => PropertyAsType<TestResult>(TESTRESULTS_FIELD_NAME);
        public Guid DispatchGroupId { get; set; }
    }
}
