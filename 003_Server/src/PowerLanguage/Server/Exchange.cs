/*
 * Writes an array of studies to a caller's stream as a gzip-compressed BinaryFormatter image of
 * TechniquesExchanger.PersistentContent, and reads it back through the same wrapper, returning its
 * Storage.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

using PowerLanguage.Common;

namespace PowerLanguage.Server
{
	public static class Exchange
	{
		public static void SerializeToStream(
			IStudy[] _techs,
			Stream _dst_stream
			)
		{
			// With IsStreamOwner false, disposing the gzip wrapper finishes the compressed data
			// but leaves the caller's stream open.
			using (Stream stream = new GZipOutputStream(_dst_stream) {IsStreamOwner = false})
				new BinaryFormatter().Serialize(
					stream,
					new TechniquesExchanger.PersistentContent(_techs)
					);
		}

		internal static TechniquesExchanger.PersistentContent
		ReadPersistentContent(
			Stream _dst_stream
			)
		{
			using (Stream stream = new GZipInputStream(_dst_stream) {IsStreamOwner = false})
				return (TechniquesExchanger.PersistentContent)new BinaryFormatter {Binder = new StudyDataBinder(
					typeof(TechniquesExchanger.PersistentContent), typeof(ExtReferenceData), typeof(HashSet<StudyID>))
					}.Deserialize(stream);
		}

		public static IStudy[] DeserializeFromStream(
			Stream _dst_stream
		)
		{
			return ReadPersistentContent(_dst_stream).Storage;
		}
	}
}
