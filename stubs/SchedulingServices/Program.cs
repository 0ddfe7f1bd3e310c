// Starts the stand-ins for the scheduling system's servers on 127.0.0.1 until Enter is pressed:
//   SchedulingServices.StandIn.exe <execution manager port> <process manager port> <storage port> [machine name]
// The process manager reports its machine to the execution manager, as a real one does on start.
using System;
using System.Net.Http;
using System.Text;

namespace SchedulingServices.StandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int executionPort, processPort, storagePort;
            if (args.Length < 3 || !int.TryParse(args[0], out executionPort) || !int.TryParse(args[1], out processPort) || !int.TryParse(args[2], out storagePort))
            {
                Console.Error.WriteLine("usage: SchedulingServices.StandIn.exe <execution manager port> <process manager port> <storage port> [machine name]");
                return 2;
            }
            string machine = args.Length > 3 ? args[3] : Environment.MachineName;

            using (var storage = new StorageServiceServer("3.6.0", storagePort))
            using (var execution = new ExecutionManagerServer(storage.Uri, false, executionPort))
            using (var process = new ProcessManagerServer(machine, null, null, processPort))
            using (var client = new HttpClient())
            {
                var report = $"{{\"MachineDetail\":{{\"MachineName\":\"{machine}\"}},\"HostAddress\":\"{process.Uri}\"}}";
                client.PutAsync(new Uri(execution.Uri, "machinereport/" + Uri.EscapeDataString(machine)),
                    new StringContent(report, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();

                Console.WriteLine("execution manager " + execution.Uri);
                Console.WriteLine("process manager   " + process.Uri);
                Console.WriteLine("storage service   " + storage.Uri);
                Console.WriteLine("Press Enter to stop.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
