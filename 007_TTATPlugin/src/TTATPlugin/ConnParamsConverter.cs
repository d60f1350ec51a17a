/*
 * Copies connection settings field by field, in both directions, between the COM-visible
 * SConnectionParams struct and the service-reference ConnectionParams type. TTPropertiesWindow
 * calls it when reading and writing Host.ConnectionParams.
 */
namespace TTATPlugin
{
    using System;
    using System.Runtime.CompilerServices;
    using TTATPlugin.TTServiceRef;

    public static class ConnParamsConverter
    {
        public static SConnectionParams FromServiceParams(TTATPlugin.TTServiceRef.ConnectionParams serviceParams)
        {
            return new SConnectionParams { m_KeyType = serviceParams.Type, m_AppKey = serviceParams.AppKey };
        }

        public static TTATPlugin.TTServiceRef.ConnectionParams ToServiceParams(SConnectionParams sParams)
        {
            return new TTATPlugin.TTServiceRef.ConnectionParams { Type = sParams.m_KeyType, AppKey = sParams.m_AppKey };
        }
    }
}
