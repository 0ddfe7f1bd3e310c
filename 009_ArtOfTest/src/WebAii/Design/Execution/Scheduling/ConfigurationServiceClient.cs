/*
 * Typed WCF client for the configuration service: each member passes its arguments unchanged to
 * the channel that ClientBase creates for the constructor's binding and address, and returns the
 * service's answer, out values included. Calls block until the reply arrives, and communication
 * errors are thrown to the caller. Communicator creates this client over a named-pipe binding and
 * calls Open and HeartBeat before keeping it. It opens a new one when the kept client is Faulted.
 */
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using System.ServiceModel;
using System.ServiceModel.Channels;


namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    public sealed class ConfigurationServiceClient : ClientBase<IConfigurationService>, IConfigurationService
    {
        /// <summary>
        /// Binding and endpoint are fixed for the lifetime of the instance; to reach another
        /// address, create a new client.
        /// </summary>
        public ConfigurationServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        /// <summary>
        /// The meaning of dbType and the content of error come from the service, not from this
        /// class.
        /// </summary>
        public bool CreateDataBase(string connectionString, int dbType, out string error)
        {
            return this.Channel.CreateDataBase(connectionString, dbType, out error);
        }

        public bool IsDataBaseCreated()
        {
            return this.Channel.IsDataBaseCreated();
        }

        public bool ConnectSmtpClient(SmtpSettings smtpSettings)
        {
            return this.Channel.ConnectSmtpClient(smtpSettings);
        }

        public SmtpSettings GetSmtpSettings()
        {
            return this.Channel.GetSmtpSettings();
        }

        public bool SetServiceUrl(string url)
        {
            return this.Channel.SetServiceUrl(url);
        }

        public string GetServiceUrl()
        {
            return this.Channel.GetServiceUrl();
        }

        public bool SetTimerEllapsedValue(double value)
        {
            return this.Channel.SetTimerEllapsedValue(value);
        }

        public double GetTimerEllapsedValue()
        {
            return this.Channel.GetTimerEllapsedValue();
        }

        public string GetRootFolder()
        {
            return this.Channel.GetRootFolder();
        }

        public bool SetRootFolder(string path, out string error)
        {
            return this.Channel.SetRootFolder(path, out error);
        }

        /// <summary>
        /// The out error comes first here, unlike RegisterMachine on the scheduling client; the
        /// order follows the contract interface.
        /// </summary>
        public bool RegisterCurrentMachine(out string error, Machine machine)
        {
            return this.Channel.RegisterCurrentMachine(out error, machine);
        }

        public bool UnregisterMachine(out string error, Machine machine)
        {
            return this.Channel.UnregisterMachine(out error, machine);
        }

        public bool IsCurrentMachineRegistered()
        {
            return this.Channel.IsCurrentMachineRegistered();
        }

        public bool IsClientConnectedToServer()
        {
            return this.Channel.IsClientConnectedToServer();
        }

        public string GetSchedulingServerUrl()
        {
            return this.Channel.GetSchedulingServerUrl();
        }

        public bool SetSchedulingServerUrl(string url)
        {
            return this.Channel.SetSchedulingServerUrl(url);
        }

        public bool GetIsServerContext()
        {
            return this.Channel.GetIsServerContext();
        }


        public bool SetIsServerContext(bool isServer)
        {
            return this.Channel.SetIsServerContext(isServer);
        }


        public bool ShutDownServer()
        {
            return this.Channel.ShutDownServer();
        }

        /// <summary>
        /// Communicator relies on this call to confirm a freshly opened client and, in ConfigProxy,
        /// to detect a dead channel.
        /// </summary>
        public bool HeartBeat()
        {
            return this.Channel.HeartBeat();
        }

        public bool SetRunResultsFolder(string path)
        {
            return this.Channel.SetRunResultsFolder(path);
        }

        public string GetRunResultsFolder()
        {
            return this.Channel.GetRunResultsFolder();
        }
    }
}
