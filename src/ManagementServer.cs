/*
 * Reads a listening address from the shared config file and opens the WCF host there when Start is
 * called. The constructor wires the bridge into the service instance. A failure to load the
 * address does not throw; it is logged under the data manager's event source and marks the server
 * as shutting down.
 */
using AutoMate.BPAServer.Communications.Server;
using AutoMate.BPAServer.DataManager.v11;
using AutoMate.Utilities.v11;
using System;
using System.Xml.Linq;

namespace AutoMate.BPAServer.Management
{
    public class ManagementServer : ServerBase
    {
        BPAManagementServerWCFServerHost m_WcfServiceHost;
        Uri m_Address;

        public ManagementServer(IBPAServerDataManager dataManager, BPAManagementServerWCFServer serviceInstance, BPAManagementServerWCFServerHost wcfServiceHost, RemoteCommunicationBridge communicationBridge)
        {
            serviceInstance.CommunicationBridge = communicationBridge;
            m_WcfServiceHost = wcfServiceHost;
            try
            {
                m_Address = new Uri((string)XElement.Load(ServerConfigPath).Attribute("Address"));
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleServerException(dataManager.EventLogSourceName, ex);
                ShuttingDown = true;
            }
        }

        public override void Start()
        {
            m_WcfServiceHost.Open(m_Address);
        }
    }
}
