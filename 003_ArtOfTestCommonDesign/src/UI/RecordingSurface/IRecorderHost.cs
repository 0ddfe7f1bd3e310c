/*
 * WCF service contract through which a recording process reports to its host. It carries recorded
 * descriptors with their screen rectangles, independent elements, log and debug output, instance
 * registration and requests to bring the host window forward. The host also returns the translator
 * group names it has disabled.
 */
using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.TeamPulse;
using ArtOfTest.Common.Design.Extensibility;
using System.ServiceModel;
using System.Drawing;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    /// <summary>
    /// WCF calls the static GetKnownTypes method on Loader to learn which extra types may be
    /// serialized across this contract.
    /// </summary>
    [ServiceContract(Namespace = "http://webaii.designcanvas.example/11")]
    [ServiceKnownType("GetKnownTypes", typeof(Loader))]
    public interface IRecorderHost
    {
        [OperationContract]
        void RecordDescriptorsInProject(AutomationDescriptor[] descriptors, bool requiresConfirmation, Rectangle[] elementLocations);

        [OperationContract]
        void AddIndependentElement(ElementDescriptor element);

        [OperationContract]
        void DebugPrint(string message);

        [OperationContract]
        void Log(LogEntry entry);

        [OperationContract]
        void RegisterInstance(int instanceId, TestType type);

        [OperationContract]
        void ConfirmPendingRecord();

        [OperationContract]
        void AbortPendingRecord();

        [OperationContract]
        void BringHostToFront();

        [OperationContract]
        List<string> GetDisabledTranslatorGroupNames();
    }
}
