/*
 * xUnit tests build a ManagementServer against a temporary config file. One checks that a valid
 * address yields a live NetTcp endpoint reporting the server type. The other checks that a config
 * without a usable address leaves the server shutting down.
 */
using AutoMate.BPAServer.Communications.Server;
using AutoMate.BPAServer.DataManager.v11;
using System.IO;
using System.ServiceModel;
using Xunit;

namespace AutoMate.BPAServer.Management.Tests
{
    public class ManagementServerTests
    {
        // Builds the parts as OnStart does, behind the licence check, from a config of the test's own.
        static ManagementServer Build(string config)
        {
            // Each Build overwrites the static path with a fresh temp file, so the server built
            // next reads this config.
            ServerBase.ServerConfigPath = Path.GetTempFileName();
            File.WriteAllText(ServerBase.ServerConfigPath, config);
            // The bridge holds the type that GetServerType later returns over the wire.
            RemoteCommunicationBridge communicationBridge = new RemoteCommunicationBridge { ServerType = ServerType.ManagementServer };
            IBPAServerDataManager dataManager = new BPAServerDataManager(ServerType.ManagementServer);
            dataManager.EventLogSourceName = "Automate Management Server 2022";
            BPAManagementServerWCFServer serviceInstance = new BPAManagementServerWCFServer();
            BPAManagementServerWCFServerHost wcfServiceHost = new BPAManagementServerWCFServerHost { ServiceInstance = serviceInstance };
            return new ManagementServer(dataManager, serviceInstance, wcfServiceHost, communicationBridge);
        }

        [Fact]
        public void ServesServerTypeAtConfiguredAddress()
        {
            string address = "net.tcp://localhost:9719/ManagementServer";
            ManagementServer server = Build("<ManagementServer Address=\"" + address + "\" />");
            Assert.False(server.ShuttingDown);
            server.Start();
            // The call travels over NetTcp to the configured port, so port 9719 must be free on
            // the test machine.
            IBPAManagementServerWCFServer client = new ChannelFactory<IBPAManagementServerWCFServer>(new NetTcpBinding(), address).CreateChannel();
            Assert.Equal(ServerType.ManagementServer, client.GetServerType());
        }

        [Fact]
        public void UnusableConfigShutsDown()
        {
            // The first config has no Address, so the cast gives null and Uri throws. The second
            // fails XML parsing. Both are caught in the constructor.
            Assert.True(Build("<ManagementServer />").ShuttingDown);
            Assert.True(Build("not xml").ShuttingDown);
        }
    }
}
