/*
 * Holds the chart styling for strategy signals: four maps from a signal part (entry, exit, stop
 * exit, profit exit, cast to int) to arrow or label styles, plus one connection-line style. A new
 * instance fills every map with defaults through DefaultInitialize. A deserialized one takes the
 * stored maps, and falls back to those same defaults if any entry can't be read. Custom
 * ISerializable code fixes the stored key names, so the deserialization constructor and
 * GetObjectData must keep using identical strings. SignalStudy stores one instance and copies it
 * by serializing and deserializing it.
 */
namespace PowerLanguage.Common
{

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.Serialization;

    [Serializable]
    public class SignalProperties : ISerializable
    {
        /// <summary>
        /// Field initializers create empty maps before any constructor body runs, which the public
        /// constructor needs because DefaultInitialize adds into them directly.
        /// </summary>
        private Dictionary<int, ArrowStyle> m_OrderArrowStyle =
            new Dictionary<int, ArrowStyle>();
        private Dictionary<int, ArrowStyle> m_PriceArrowStyle =
            new Dictionary<int, ArrowStyle>();
        private Dictionary<int, LabelStyle> m_SingleLableStyle =
            new Dictionary<int, LabelStyle>();
        private Dictionary<int, LabelStyle> m_NumOfContractsStyle =
            new Dictionary<int, LabelStyle>();
        private ConnectionLineStyle m_ConnectionLineStype =
            new ConnectionLineStyle();

        /// <summary>
        /// The formatter calls this during deserialization. Each name read here must match one
        /// written in GetObjectData. A missing entry throws a SerializationException and a wrong
        /// type an InvalidCastException, and both are caught below as SystemException.
        /// </summary>
        protected SignalProperties(SerializationInfo info,
            StreamingContext context)
        {
            try
            {
                m_OrderArrowStyle =
                    (Dictionary<int, ArrowStyle>)info.GetValue(
                        "m_OrderArrowStyle",
                        typeof(Dictionary<int, ArrowStyle>));
                m_PriceArrowStyle =
                    (Dictionary<int, ArrowStyle>)info.GetValue(
                        "m_PriceArrowStyle",
                        typeof(Dictionary<int, ArrowStyle>));
                m_SingleLableStyle =
                    (Dictionary<int, LabelStyle>)info.GetValue(
                        "m_SingleLableStyle",
                        typeof(Dictionary<int, LabelStyle>));
                m_NumOfContractsStyle =
                    (Dictionary<int, LabelStyle>)info.GetValue(
                        "m_NumOfContractsStyle",
                        typeof(Dictionary<int, LabelStyle>));
                m_ConnectionLineStype =
                    (ConnectionLineStyle)info.GetValue(
                        "m_ConnectionLineStype",
                        typeof(ConnectionLineStyle));
            }
            catch (SystemException)
            {
                // Fields read before the failure are replaced with empty maps, so DefaultInitialize
                // never meets an existing key.
                m_OrderArrowStyle = new Dictionary<int, ArrowStyle>();
                m_PriceArrowStyle = new Dictionary<int, ArrowStyle>();
                m_SingleLableStyle = new Dictionary<int, LabelStyle>();
                m_NumOfContractsStyle = new Dictionary<int, LabelStyle>();
                m_ConnectionLineStype = new ConnectionLineStyle();
                DefaultInitialize();
            }
        }
        public SignalProperties()
        {
            DefaultInitialize();
        }

        #region ISerializable Members
        /// <summary>
        /// This is an explicit implementation, so it is reachable only through ISerializable;
        /// SignalStudy.CopyProperties goes through it when it deep-copies an instance.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_OrderArrowStyle", this.m_OrderArrowStyle);
            info.AddValue("m_PriceArrowStyle", this.m_PriceArrowStyle);
            info.AddValue("m_SingleLableStyle", this.m_SingleLableStyle);
            info.AddValue("m_NumOfContractsStyle", this.m_NumOfContractsStyle);
            info.AddValue("m_ConnectionLineStype", this.m_ConnectionLineStype);
        }
        #endregion ISerializable Members

        /// <summary>
        /// Returns the live map rather than a copy, so callers edit the style set in place; the
        /// setter replaces it wholesale, with no check for null or missing parts.
        /// </summary>
        public Dictionary<int, ArrowStyle> OrderArrowStyle
        {
            get { return m_OrderArrowStyle; }
            set { m_OrderArrowStyle = value; }
        }

        public Dictionary<int, ArrowStyle> PriceArrowStyle
        {
            get { return m_PriceArrowStyle; }
            set { m_PriceArrowStyle = value; }
        }

        public Dictionary<int, LabelStyle> SingleLableStyle
        {
            get { return m_SingleLableStyle; }
            set { m_SingleLableStyle = value; }
        }

        public Dictionary<int, LabelStyle> NumOfContractsStyle
        {
            get { return m_NumOfContractsStyle; }
            set { m_NumOfContractsStyle = value; }
        }

        public ConnectionLineStyle ConnectionLineStype
        {
            get { return m_ConnectionLineStype; }
            set { m_ConnectionLineStype = value; }
        }

        /// <summary>
        /// Adds one entry per signal part to every map. Order and price arrows are blue for Entry,
        /// red for Exit and white for both ExitStop and ExitProfit, and labels use LabelStyle
        /// defaults. Dictionary.Add throws ArgumentException on an existing key, so this must run
        /// only on empty maps.
        /// </summary>
        protected void DefaultInitialize()
        {
            m_OrderArrowStyle.Add((int)SignalPart.Entry, 
                new ArrowStyle(Color.Blue));
            m_OrderArrowStyle.Add((int)SignalPart.Exit, 
                new ArrowStyle(Color.Red));
            m_OrderArrowStyle.Add((int)SignalPart.ExitStop, 
                new ArrowStyle(Color.White));
            m_OrderArrowStyle.Add((int)SignalPart.ExitProfit, 
                new ArrowStyle(Color.White));
            m_PriceArrowStyle.Add((int)SignalPart.Entry, 
                new ArrowStyle(Color.Blue));
            m_PriceArrowStyle.Add((int)SignalPart.Exit, 
                new ArrowStyle(Color.Red));
            m_PriceArrowStyle.Add((int)SignalPart.ExitStop, 
                new ArrowStyle(Color.White));
            m_PriceArrowStyle.Add((int)SignalPart.ExitProfit, 
                new ArrowStyle(Color.White));
            m_SingleLableStyle.Add((int)SignalPart.Entry, 
                new LabelStyle());
            m_SingleLableStyle.Add((int)SignalPart.Exit, 
                new LabelStyle());
            m_SingleLableStyle.Add((int)SignalPart.ExitStop, 
                new LabelStyle());
            m_SingleLableStyle.Add((int)SignalPart.ExitProfit, 
                new LabelStyle());
            m_NumOfContractsStyle.Add((int)SignalPart.Entry, 
                new LabelStyle());
            m_NumOfContractsStyle.Add((int)SignalPart.Exit, 
                new LabelStyle());
            m_NumOfContractsStyle.Add((int)SignalPart.ExitStop, 
                new LabelStyle());
            m_NumOfContractsStyle.Add((int)SignalPart.ExitProfit, 
                new LabelStyle());
            // The line style is reset through its own SetDefault instead of being replaced, so the
            // instance created by the field initializer or by the catch block is kept.
            m_ConnectionLineStype.SetDefault();
        }
    }
}
