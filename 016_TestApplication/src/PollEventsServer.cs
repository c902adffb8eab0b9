/*
 * Defines the alarm-polling request; the constructor sets m_Timeout to -1.
 */
using System.Xml.Serialization;

namespace TestApplication
{
    class PollEventsServer : BasePollRequest
    {
        public PollEventsServer(): base(
            "poll-valnebex-alarms")
        {
            m_Timeout = -1;
        }
    }
}
