using System.ServiceProcess;

namespace FPDServer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            // Registers the single service with the service control manager.
            ServicesToRun = new ServiceBase[] 
			{ 
				new Service1() 
			};

            // Blocks until every listed service has stopped.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
