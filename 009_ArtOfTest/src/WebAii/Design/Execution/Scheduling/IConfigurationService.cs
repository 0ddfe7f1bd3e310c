using System.ServiceModel;
using ArtOfTest.WebAii.Design.Execution.Scheduling;

namespace Telerik.TestStudio.Scheduling.WindowsService.Services
{
    /// <summary>
    /// The service contract of the scheduling service's configuration endpoint (named pipe), which the scheduling
    /// Windows service implements (ConfigurationService) and ConfigurationServiceClient calls: its database and
    /// SMTP settings, its urls and folders, the registration of this machine and the heartbeat.
    /// </summary>
    [ServiceContract]
    public interface IConfigurationService
    {
        [OperationContract]
        bool CreateDataBase(string connectionString, int dbType, out string error);

        [OperationContract]
        bool IsDataBaseCreated();

        [OperationContract]
        bool ConnectSmtpClient(SmtpSettings smtpSettings);

        [OperationContract]
        SmtpSettings GetSmtpSettings();

        [OperationContract]
        bool SetServiceUrl(string url);

        [OperationContract]
        string GetServiceUrl();

        [OperationContract]
        bool SetTimerEllapsedValue(double value);

        [OperationContract]
        double GetTimerEllapsedValue();

        [OperationContract]
        string GetRootFolder();

        [OperationContract]
        bool SetRootFolder(string path, out string error);

        [OperationContract]
        bool RegisterCurrentMachine(out string error, Machine machine);

        [OperationContract]
        bool UnregisterMachine(out string error, Machine machine);

        [OperationContract]
        bool IsCurrentMachineRegistered();

        [OperationContract]
        bool IsClientConnectedToServer();

        [OperationContract]
        string GetSchedulingServerUrl();

        [OperationContract]
        bool SetSchedulingServerUrl(string url);

        [OperationContract]
        bool GetIsServerContext();

        [OperationContract]
        bool SetIsServerContext(bool isServer);

        [OperationContract]
        bool ShutDownServer();

        [OperationContract]
        bool HeartBeat();

        [OperationContract]
        bool SetRunResultsFolder(string path);

        [OperationContract]
        string GetRunResultsFolder();
    }
}
