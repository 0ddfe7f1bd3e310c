// RecorderHostClient is declared in no file of the first commit: written from its callers, the remote recorders hosted
// in Internet Explorer and in a WPF application (RemoteRecorder, WpfRemoteRecorder). They open it over their named-pipe
// binding to the host's recorder endpoint (UI.RecordingSurface.Constants.RecorderPipeAddress, "/" and the host's id),
// give themselves as the callbacks the host calls back (IHtmlRecorderHostEventCallbacks), and call the host through it
// (IHtmlRecorderHost): its settings, its serializable types, the instance they register and the steps they record.
using System.Collections.Generic;
using System.Drawing;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    /// <summary>
    /// The WCF duplex client of the recorder's host: every call goes to the host over the channel.
    /// </summary>
    internal class RecorderHostClient : DuplexClientBase<IHtmlRecorderHost>, IHtmlRecorderHost
    {
        public RecorderHostClient(IHtmlRecorderHostEventCallbacks callbacks, Binding binding, EndpointAddress address)
            : base(new InstanceContext(callbacks), binding, address)
        {
        }

        public UserSettings GetUserSettings()
        {
            return Channel.GetUserSettings();
        }

        public HostType GetHostType()
        {
            return Channel.GetHostType();
        }

        public List<string> GetSerializableTypes()
        {
            return Channel.GetSerializableTypes();
        }

        public HostPopupAnticipateState GetAnticipateState()
        {
            return Channel.GetAnticipateState();
        }

        public void RecordDescriptorsInProject(AutomationDescriptor[] descriptors, bool requiresConfirmation, Rectangle[] elementLocations)
        {
            Channel.RecordDescriptorsInProject(descriptors, requiresConfirmation, elementLocations);
        }

        public void AddIndependentElement(ElementDescriptor element)
        {
            Channel.AddIndependentElement(element);
        }

        public void DebugPrint(string message)
        {
            Channel.DebugPrint(message);
        }

        public void Log(LogEntry entry)
        {
            Channel.Log(entry);
        }

        public void RegisterInstance(int instanceId, TestType type)
        {
            Channel.RegisterInstance(instanceId, type);
        }

        public void ConfirmPendingRecord()
        {
            Channel.ConfirmPendingRecord();
        }

        public void AbortPendingRecord()
        {
            Channel.AbortPendingRecord();
        }

        public void BringHostToFront()
        {
            Channel.BringHostToFront();
        }

        public List<string> GetDisabledTranslatorGroupNames()
        {
            return Channel.GetDisabledTranslatorGroupNames();
        }
    }
}
