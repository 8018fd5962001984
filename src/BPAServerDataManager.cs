/*
 * Holds the event log source name that callers log under; the server type it is given is only
 * stored.
 */
namespace AutoMate.BPAServer.DataManager.v11
{
    public interface IBPAServerDataManager
    {
        string EventLogSourceName { get; set; }
    }

    public class BPAServerDataManager : IBPAServerDataManager
    {
        ServerType m_ServerType;

        public BPAServerDataManager(ServerType serverType)
        {
            m_ServerType = serverType;
        }

        public string EventLogSourceName { get; set; }
    }
}
