/*
 * Exposes the scheduling service's configuration operations over WCF: database creation, SMTP
 * settings, service and server URLs, timer interval, folders, and registering this machine. Almost
 * every operation forwards to ScheduleManager's static settings or its shared Manager, so the
 * state lives there and not in this class. CreateDataBase alone also writes to the exe
 * configuration file. One instance serves calls in parallel, so everything it reaches must cope
 * with concurrent calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing;
using Telerik.WebUITestStudio.Scheduling.Data;

namespace Telerik.TestStudio.Scheduling.WindowsService.Services
{
    /// <summary>
    /// One shared instance with ConcurrencyMode.Multiple: WCF may run several calls on it at once,
    /// each on its own thread.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ConfigurationService : IConfigurationService
    {
        public bool CreateDataBase(string connectionString, int dbType, out string error)
        {
            // dbType arrives as an integer and EnumParser turns it into the DataBases enum;
            // DataHandler sets error.
            bool created = DataHandler.UpdateCreateDB(connectionString, EnumParser.ParseEnum<DataBases>(dbType), out error);

            // ncessary for not showing the inital setup
            if (created)
            {
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Make server remember his dB.
                configuration.AppSettings.Settings["IsDatabaseCreated"].Value = "true";
                configuration.AppSettings.Settings["IsServerContext"].Value = "true";
                // The flags are written only after a successful creation, so a failed attempt
                // leaves the saved configuration unchanged.
                configuration.Save();
            }

            return created;

        }

        public bool IsDataBaseCreated()
        {
            return ScheduleManager.IsDataBaseCreated();
        }

        public bool ConnectSmtpClient(SmtpSettings smtpSettings)
        {
           return ScheduleManager.SetSMTPSettings(smtpSettings);
        }

        public SmtpSettings GetSmtpSettings()
        {
            SmtpSettings settings = ScheduleManager.GetSMTPSettings();

            // When nothing is stored, a placeholder object is returned for the client to fill in;
            // it is not saved here.
            if (settings != null)
            {
                return settings;
            }
            else
            {
                settings = new SmtpSettings();
                settings.Address = "Type your smtp server address here...";
                // 25 is the standard SMTP port.
                settings.Port = 25;
                settings.Username = "Type your user email here...";
                settings.Password = "Type your password here...";

                // $Name, $Result, $EndTime and $Summary are template tokens; this method does not
                // replace them.
                settings.Subject = "Run Results: List $Name; $Result; EndTime $EndTime; $Summary";



                return settings;
            }

        }

        public bool SetServiceUrl(string hostName)
        {
            return ScheduleManager.SetServiceUrl(hostName);
        }

        public string GetServiceUrl()
        {
            return ScheduleManager.GetServiceUrl();
        }

        public bool SetTimerEllapsedValue(double value)
        {
            // The value is in milliseconds. TestStudioSchedulingService.SetTimer reads this
            // interval when it builds its timer, at start and on each
            // ScheduleManager.TimerChanged.
            return ScheduleManager.SetTimerMilliseconds(value);

        }
        public double GetTimerEllapsedValue()
        {
            return ScheduleManager.GetTimerMilliseconds();
        }

        public string GetRootFolder()
        {
            return ScheduleManager.GetRootFolder();
        }

        public bool SetRootFolder(string path, out string error)
        {
            return ScheduleManager.SetRootFolder(path, out error);

        }

        /// <summary>
        /// Here error comes before machine, and the call goes to RegisterMachineClient;
        /// SchedulingService.RegisterMachine uses Manager.RegisterMachine instead.
        /// </summary>
        public bool RegisterCurrentMachine(out string error, Machine machine)
        {
            return ScheduleManager.Manager.RegisterMachineClient(out error,machine);
        }

        public bool UnregisterMachine(out string error ,Machine machine)
        {
            return ScheduleManager.Manager.UnRegisterMachineClient(out error, machine);
        }

        public bool IsCurrentMachineRegistered()
        {
            return ScheduleManager.IsCurrentMachineRegistered();
        }

        public bool IsClientConnectedToServer()
        {
           return  ScheduleManager.IsClientConnectedToServer();
        }

        public string GetSchedulingServerUrl()
        {
            return ScheduleManager.GetSchedulingServerUrl();
        }

        public bool SetSchedulingServerUrl(string url)
        {
            return ScheduleManager.SetSchedulingServerUrl(url);
        }

        public bool GetIsServerContext()
        {
            return ScheduleManager.GetIsServerContext();
        }

        public bool SetIsServerContext(bool isServer)
        {
            return ScheduleManager.SetIsServerContext(isServer);
        }


        public bool ShutDownServer()
        {
            return ScheduleManager.ShutDownServer();
        }

        /// <summary>
        /// Returns true without touching any state, so a successful call shows only that the host
        /// is reachable.
        /// </summary>
        public bool HeartBeat()
        {
            return true;
        }

        public bool SetRunResultsFolder(string path)
        {
            return ScheduleManager.SetRunResultsRootPath(path);
        }

        public string GetRunResultsFolder()
        {
            return ScheduleManager.GetRunResultsRootPath();
        }



    }
}
