/*
 * Serves the server type over WCF. A single service instance reads the type from a shared
 * RemoteCommunicationBridge, and the host exposes that instance on a NetTcp endpoint at a given
 * address.
 */
using System;
using System.ServiceModel;

namespace AutoMate.BPAServer.Communications.Server
{
    [ServiceContract]
    public interface IBPAManagementServerWCFServer
    {
        [OperationContract]
        ServerType GetServerType();
    }

    /// <summary>
    /// Single mode is needed because ServiceHost receives a ready-made instance; that one object
    /// answers every call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class BPAManagementServerWCFServer : IBPAManagementServerWCFServer
    {
        public RemoteCommunicationBridge CommunicationBridge { get; set; }

        public ServerType GetServerType()
        {
            // CommunicationBridge must be set before calls arrive, and ManagementServer's
            // constructor sets it.
            return CommunicationBridge.ServerType;
        }
    }

    public class BPAManagementServerWCFServerHost
    {
        public BPAManagementServerWCFServer ServiceInstance { get; set; }

        public void Open(Uri address)
        {
            ServiceHost host = new ServiceHost(ServiceInstance, address);
            // The empty relative address puts the endpoint at the base address itself.
            host.AddServiceEndpoint(typeof(IBPAManagementServerWCFServer), new NetTcpBinding(), "");
            host.Open();
        }
    }
}
