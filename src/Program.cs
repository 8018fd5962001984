/*
 * The entry point hands the service to the Windows service control manager when there are no
 * arguments. With any arguments, it builds the service and calls its Start directly with them.
 */
using System.ServiceProcess;

namespace AutoMate.BPAServer.Management.Service
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[]
                {
                    new BPAManagementServer_Service()
                };
                ServiceBase.Run(ServicesToRun);
            }
            else
            {
                BPAManagementServer_Service service = new BPAManagementServer_Service();
                service.Start(args);
            }
        }
    }
}
