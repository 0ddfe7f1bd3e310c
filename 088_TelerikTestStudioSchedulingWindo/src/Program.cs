/*
 * Entry point that hands one TestStudioSchedulingService instance to the Windows service control
 * manager.
 */
using System.ServiceProcess;

namespace Telerik.TestStudio.Scheduling.WindowsService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new TestStudioSchedulingService() 
			};
            // Blocks until the service is stopped.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
