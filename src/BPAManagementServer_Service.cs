/*
 * Runs the management server as a Windows service: OnStart reports start-pending, builds a data
 * manager, a WCF service instance and host, and a communication bridge, then passes them to a
 * ManagementServer. It runs that server's Start on a background task and reports running. Setup
 * errors are logged and rethrown, while a faulted background Start is logged and kills the
 * process.
 */
using AutoMate.BPAServer.DataManager.v11;
using AutoMate.Utilities.v11;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace AutoMate.BPAServer.Management.Service
{
    public partial class BPAManagementServer_Service : BPAServer.AutoMateServiceBase
    {
        IContainer components = null;

        public BPAManagementServer_Service()
        {
            m_EventLogSourceName = "Automate Management Server 2022";

            InitializeComponent();

            // InitializeComponent sets ServiceName to a placeholder, so this assignment has to
            // come after it.
            this.ServiceName = m_EventLogSourceName;
        }

        protected override void OnStart(string[] args)
        {
            IntPtr handle = ServiceHandle;
            myServiceStatus.currentState = (int)State.SERVICE_START_PENDING;
            // This status is reported before the slow setup work, so the service control manager
            // sees that the start is in progress.
            SetServiceStatus(handle, ref myServiceStatus);

            CheckBetaLicense();
            try
            {
                RemoteCommunicationBridge communicationBridge = new RemoteCommunicationBridge
                {
                    ServerType = ServerType.ManagementServer
                };

                IBPAServerDataManager dataManager = new BPAServerDataManager(ServerType.ManagementServer);

                dataManager.EventLogSourceName = this.m_EventLogSourceName;

                Communications.Server.BPAManagementServerWCFServer serviceInstance = new Communications.Server.BPAManagementServerWCFServer();

                Communications.Server.BPAManagementServerWCFServerHost wcfServiceHost = new Communications.Server.BPAManagementServerWCFServerHost
                {
                    ServiceInstance = serviceInstance
                };

                // With no arguments, ServerBase.ServerConfigPath keeps its existing value.
                if (args.Length > 0)
                    ServerBase.ServerConfigPath = args[0];

                m_Server = new ManagementServer(dataManager, serviceInstance, wcfServiceHost, communicationBridge);
                // A server flagged as shutting down right after construction ends the whole
                // process here instead of letting the service start.
                if (m_Server.ShuttingDown)
                {
                    Process.GetCurrentProcess().Kill();
                    return;
                }

                // Start runs on its own task so that OnStart can return. Only a faulted task
                // triggers the continuation, which logs the exception and kills the process.
                Task dispatchLoop = Task.Factory.StartNew(() => { m_Server.Start(); });
                dispatchLoop.ContinueWith(t => { ExceptionManager.HandleServerException(m_EventLogSourceName, t.Exception); Process.GetCurrentProcess().Kill(); }, TaskContinuationOptions.OnlyOnFaulted);
                // Running is reported as soon as the task is queued, not when Start completes.
                myServiceStatus.currentState = (int)State.SERVICE_RUNNING;
                SetServiceStatus(handle, ref myServiceStatus);
            }
            catch (Exception ex)
            {
                // Only errors thrown while building the components end up here, and the rethrow
                // makes the service start fail.
                ExceptionManager.HandleServerException(m_EventLogSourceName, ex);

                string message = string.Format("{0} failed to start because of an unknown error while starting the main processing thread. Please contact Automate Technical Support.", m_EventLogSourceName);

                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, EventLogEntryType.Error);
                throw;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

        #endregion

    }
}
