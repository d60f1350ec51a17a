/*
 * Keeps one EditorSettingsStorage per StudyLanguage value and saves, applies or transfers them
 * together. SerializeAll packs each storage's bytes into a byte[][] written with BinaryFormatter.
 * LoadAll reads such an array back and hands the arrays to the storages by position, in dictionary
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PowerLanguage.Common;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace PowerLanguage.Editor.windows {
    [DefaultMemberAttribute( "Item" )]
    sealed class EditorSettingsStorageColl {
        readonly private Dictionary<StudyLanguage, EditorSettingsStorage> storages = new Dictionary<StudyLanguage, EditorSettingsStorage>();

        /// <summary>
        /// Every StudyLanguage value gets a storage, so GetStorage finds an entry for any defined
        /// value.
        /// </summary>
        public EditorSettingsStorageColl(EditorHost _pleditor) {
            foreach (StudyLanguage _lng in Enum.GetValues(typeof(StudyLanguage))) {
                storages[_lng] = new EditorSettingsStorage(_pleditor, _lng);
            }
        }

        public void SaveAll() {
            foreach (EditorSettingsStorage sett in storages.Values){
                sett.Save();
            }
        }

        public byte[] SerializeAll() {
            MemoryStream ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, getStoragesForSerialization());
            // GetBuffer returns the whole internal buffer, which can be longer than the written
            // data, so unused bytes may follow the serialized graph.
            return ms.GetBuffer();
        }

        private byte[][] getStoragesForSerialization() {
            byte[][] sett_for_serialization = new byte[storages.Count][];
            int indx = 0;
            foreach (EditorSettingsStorage sett in storages.Values) {
                sett_for_serialization[indx++] = sett.GetStorage();
            }
            return sett_for_serialization;
        }

        /// <summary>
        /// Arrays are matched to storages by position, not by language. With fewer arrays than
        /// storages the rest keep their current settings, and extra arrays are ignored.
        /// </summary>
        private void setStoragesAfterDeserialization(byte[][] serialized_sett) {
            int indx = 0;
            foreach (EditorSettingsStorage sett in storages.Values) {
                if (indx >= serialized_sett.Length) {
                    return;
                }
                sett.set(serialized_sett[indx++]);
            }
        }

        public EditorSettingsStorage[] ToArray() {
            return storages.Values.ToArray<EditorSettingsStorage>();
        }

       
        public void LoadAll(byte[] _bb) {
            if (_bb == null) {
                return;
            }
            try {
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder allows only the byte[][] and byte[] types in the stream. Any other
                // type stops deserialization with SerializationException.
                formatter.Binder = new ByteArrayOnlyBinder();
                setStoragesAfterDeserialization((byte[][]) formatter.Deserialize(new MemoryStream(_bb)));
            } catch (SystemException) {
                storages[StudyLanguage.PowerLanguage].set(_bb);
            }
        }

        /// <summary>Applies each language's settings to its open editors.</summary>
        public void Apply() {
            foreach (EditorSettingsStorage sett in storages.Values) {
                sett.Apply();
            }
        }

        public EditorSettingsStorage GetStorage(StudyLanguage _sl) {
            return storages[_sl];
        }

        private sealed class ByteArrayOnlyBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                if (typeName == typeof(byte[][]).FullName || typeName == typeof(byte[]).FullName) {
                    return Type.GetType(typeName);
                }
                throw new SerializationException(typeName);
            }
        }

    }

}
