/*
 * Checks that SignalProperties read back from a stream without the connection line member comes up
 * with default styles. The nested class stands in for such a stream: it writes itself under the
 * SignalProperties type with only four style dictionaries, each holding one Entry style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using PowerLanguage;
using PowerLanguage.Common;
using Xunit;

namespace StudyServerTests
{
    public class SignalPropertiesTests
    {
        /// <summary>Writes signal styles as a stream saved before the connection line was kept.</summary>
        [Serializable]
        private sealed class StylesWithoutConnectionLine : ISerializable
        {
            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // SetType makes the formatter record this object as SignalProperties, so
                // deserializing builds that type from these members.
                info.SetType(typeof(SignalProperties));
                info.AddValue("m_OrderArrowStyle", new Dictionary<int, ArrowStyle> { { (int)SignalPart.Entry, new ArrowStyle(Color.Green) } });
                info.AddValue("m_PriceArrowStyle", new Dictionary<int, ArrowStyle> { { (int)SignalPart.Entry, new ArrowStyle(Color.Green) } });
                info.AddValue("m_SingleLableStyle", new Dictionary<int, LabelStyle> { { (int)SignalPart.Entry, new LabelStyle() } });
                info.AddValue("m_NumOfContractsStyle", new Dictionary<int, LabelStyle> { { (int)SignalPart.Entry, new LabelStyle() } });
            }
        }

        [Fact]
        public void StylesSavedWithoutAConnectionLineLoadAsTheDefaults()
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, new StylesWithoutConnectionLine());
                stream.Position = 0;
                var loaded = (SignalProperties)formatter.Deserialize(stream);

                // Four entries and a blue Entry arrow, instead of the one green entry written,
                // show the saved dictionaries were replaced by defaults.
                Assert.Equal(4, loaded.OrderArrowStyle.Count);
                Assert.Equal(Color.Blue, loaded.OrderArrowStyle[(int)SignalPart.Entry].Color);
                Assert.NotNull(loaded.ConnectionLineStype);
            }
        }
    }
}
