// Stands in for the S3 object store: runs S3Server until Enter or end of input.
// Usage: mono S3Store.exe [port]   (prints the service URL to give the S3 client)
using System;
using System.Threading;

namespace S3Store
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 0;
            using (var server = new S3Server(port))
            {
                Console.WriteLine(server.Url);
                if (Console.In.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
