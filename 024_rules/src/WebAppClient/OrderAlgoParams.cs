/*
 * Holds an algo ID, a MIFID algo ID string and a MIFID algo type, which are set once by either
 * constructor and then only read through the properties.
 */
using System;
using BRILEREX;

namespace WebAppClient
{
    public class OrderAlgoParams
    {
        public OrderAlgoParams(UInt32 AlgoID, string MIFIDAlgoID, UInt32 MIFIDAlgoType)
        {
            m_AlgoID = AlgoID;
            m_MIFIDAlgoID = MIFIDAlgoID;
            m_MIFIDAlgoType = MIFIDAlgoType;
        }

        /// <summary>
        /// Copies the three same-named fields from addParams when this object is built.
        /// </summary>
        public OrderAlgoParams(TORLAFENOrderAddParams addParams)
        {
            m_AlgoID = addParams.m_AlgoID;
            m_MIFIDAlgoID = addParams.m_MIFIDAlgoID;
            m_MIFIDAlgoType = addParams.m_MIFIDAlgoType;
        }

        public UInt32 AlgoID
        {
            get { return m_AlgoID; }
        }

        public string MIFIDAlgoID
        {
            get { return m_MIFIDAlgoID; }
        }

        public UInt32 MIFIDAlgoType
        {
            get { return m_MIFIDAlgoType; }
        }

        /// <summary>
        /// With AlgoID 5, MIFIDAlgoID "X" and type 2, this yields "AlgoID= 5; MIFIDAlgoID= X;
        /// MIFIDAlgoType= 2". A null MIFIDAlgoID prints as empty text.
        /// </summary>
        public String ToString()
        {
            return "AlgoID= " + m_AlgoID + "; MIFIDAlgoID= " + m_MIFIDAlgoID + "; MIFIDAlgoType= " + m_MIFIDAlgoType;
        }


        private UInt32 m_AlgoID;
        private String m_MIFIDAlgoID;
        private UInt32 m_MIFIDAlgoType;
    }
}
