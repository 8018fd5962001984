/*
 * Base for a Windows service that hosts a ServerBase server. It adds a licence check and direct
 * access to the service control manager's status call. Start runs OnStart directly and then
 * blocks, and CheckBetaLicense validates through the licence provider named in the class
 * attribute.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;

namespace AutoMate.BPAServer
{
    [LicenseProvider(typeof(LicFileLicenseProvider))]
    public class AutoMateServiceBase : ServiceBase
    {
        /// <summary>
        /// Values match the Win32 SERVICE_START_PENDING and SERVICE_RUNNING codes that go into
        /// currentState.
        /// </summary>
        protected enum State
        {
            SERVICE_START_PENDING = 2,
            SERVICE_RUNNING = 4
        }

        /// <summary>
        /// Field order mirrors the Win32 SERVICE_STATUS layout, because the struct is marshalled by
        /// reference to SetServiceStatus.
        /// </summary>
        protected struct ServiceStatus
        {
            public int serviceType;
            public int currentState;
            public int controlsAccepted;
            public int win32ExitCode;
            public int serviceSpecificExitCode;
            public int checkPoint;
            public int waitHint;
        }

        protected string m_EventLogSourceName;
        protected ServiceStatus myServiceStatus;
        protected ServerBase m_Server;

        [DllImport("advapi32.dll", SetLastError = true)]
        protected static extern bool SetServiceStatus(IntPtr handle, ref ServiceStatus serviceStatus);

        public void Start(string[] args)
        {
            OnStart(args);
            // Blocks the calling thread forever, so Start never returns after OnStart.
            Thread.Sleep(Timeout.Infinite);
        }

        protected void CheckBetaLicense()
        {
            // Throws LicenseException when LicFileLicenseProvider finds no valid .lic file; the
            // licence it returns is disposed at once.
            LicenseManager.Validate(typeof(AutoMateServiceBase), this).Dispose();
        }
    }
}
