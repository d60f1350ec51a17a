/*
 * Converts endpoint data between the COM struct SConnectionParams and the service's
 * ConnectionParams data contract. Each of the four fields maps one to one in both directions, so a
 * round trip returns the same values.
 */
using PrireVio.BridaRoServiceRef;

namespace PrireVio {
    public static class ConnParamsConverter {

        /// <summary>
        /// A null serviceParams throws NullReferenceException on the first property read.
        /// </summary>
        public static SConnectionParams FromServiceParams(ConnectionParams serviceParams) {
            return new SConnectionParams() {
                m_IP = serviceParams.IP,
                m_port = serviceParams.Port,
                m_http_IP = serviceParams.HttpIP,
                m_http_port = serviceParams.HttpPort
            };

        }

        public static ConnectionParams ToServiceParams(SConnectionParams sParams) {
            return new ConnectionParams() {
                IP = sParams.m_IP,
                Port = sParams.m_port,
                HttpIP = sParams.m_http_IP,
                HttpPort = sParams.m_http_port
            };
        }
    }
}
