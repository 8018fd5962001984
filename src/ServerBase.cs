/*
 * Shared server basics: the config path under the application base directory, a shutting-down flag
 * that subclasses set, the server type enum, and the bridge that carries the type.
 */
using System;
using System.IO;

namespace AutoMate.BPAServer
{
    public abstract class ServerBase
    {
        /// <summary>
        /// Static and writable, so tests can point it at their own file before building a server.
        /// </summary>
        public static string ServerConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BPAServer.config");

        public bool ShuttingDown { get; protected set; }

        public abstract void Start();
    }

    public enum ServerType { ManagementServer }

    public class RemoteCommunicationBridge
    {
        public ServerType ServerType { get; set; }
    }
}
