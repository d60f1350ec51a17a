/*
 * Defines the serializable payload used to export and import studies, plus the import flags.
 * PersistentContent holds an array of studies together with the external references they use; when
 * built from studies, it groups the studies by reference name. It serializes a version number, the
 * studies and the references. When read back, it takes the references only if the version is 2 or
 * later, so version-1 content yields null References.
 */
namespace PowerLanguage.Server
{
    using PowerLanguage.Common;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    partial class TechniquesExchanger
    {
        #region Nested Classes (1)

        [Serializable]
        internal class PersistentContent: ISerializable
        {
            #region Constructors (2)

            /// <summary>
            /// Builds one ExtReferenceData per distinct reference name, each listing the IDs of the
            /// studies that use it. For example, study X using [a, b] and study Y using [b] give a:
            /// [X] and b: [X, Y].
            /// </summary>
            public PersistentContent(IStudy[] _storage)
            {
                m_storage = _storage;

                var refs_by_name = new Dictionary<string, ExtReferenceData>();

                foreach (IStudy _tech in m_storage)
                {
                    string[] _ref_names = null;
                    try
                    {
                        const bool include_contracts = false;
                        const bool filter_internal = true;

                        // Per the two flags, contract references are left out and internal ones
                        // are filtered.
                        CSCompiler.ExtractReferences(out _ref_names, include_contracts,
                          filter_internal, _tech);
                    }
                    catch (ExtractReferencesException _exception)
                    {
                        // When reference extraction fails, the user sees a warning and this study
                        // adds no references, but it stays in the storage.
                        ProductPathInfo.ProductPathInfo.MessageBox(
                            String.Format("Prevent exporting techniques with wrong folder references.\rTechnique name: {0}\rTechnique type: {1}\rRefrrences ignored.\rDetails:\r{2}",
                                _tech.ID.Name, _tech.ID.Type, _exception.Message),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Do nothing.
                    }

                    if (_ref_names != null)
                    {
                        // save reference links
                        foreach (var _ref_name in _ref_names)
                        {
                            // The entry is created on the first use of a name, so each later study
                            // using that name is added to the same entry.
                            if (!refs_by_name.ContainsKey(_ref_name))
                                refs_by_name[_ref_name] = new ExtReferenceData(_ref_name);

                            refs_by_name[_ref_name].UsedByStudies.Add(_tech.ID);
                        }
                    }
                }

                m_references = refs_by_name.Values.ToArray();
            }

            private PersistentContent(SerializationInfo info,
                StreamingContext context)
            {
                const string ELEMENT_VERSION = "version";
                const string ELEMENT_STORAGE = "storage";
                const string ELEMENT_REFERENCES = "references";

                var _version = info.GetInt32(ELEMENT_VERSION);

                m_storage = (IStudy[])info.GetValue(
                  ELEMENT_STORAGE, typeof(IStudy[]));

                // Version-1 content has no references entry, so m_references stays null.
                if (1 < _version)
                    m_references = (ExtReferenceData[])info.GetValue(
                      ELEMENT_REFERENCES, typeof(ExtReferenceData[]));
            }

            #endregion Constructors

            #region Properties (3)

            public ExtReferenceData[] References { get { return m_references; } }

            public IStudy[] Storage { get { return m_storage; } }

            /// <summary>
            /// Written as the version entry. The key strings in GetObjectData and in the
            /// deserializing constructor must stay identical for stored content to read back.
            /// </summary>
            private const int CurVersion = 2;

            #endregion Properties

            #region Methods (1)

            void ISerializable.GetObjectData(SerializationInfo info,
                StreamingContext context)
            {
                const string ELEMENT_VERSION = "version";
                const string ELEMENT_STORAGE = "storage";
                const string ELEMENT_REFERENCES = "references";

                info.AddValue(ELEMENT_VERSION, CurVersion);

                info.AddValue(ELEMENT_STORAGE, m_storage);

                info.AddValue(ELEMENT_REFERENCES, m_references);
            }

            #endregion Methods

            #region Fields (2)

            private readonly ExtReferenceData[] m_references;
            private readonly IStudy[] m_storage;

            #endregion Fields
        }

        #endregion Nested Classes
    }
}

namespace PowerLanguage.Server
{
    [System.Flags]
    public enum EImportFlags
    {
        /// <summary>
        /// KeepExisting is the zero value, so it is the default and cannot be tested as a bit.
        /// OverrideExisting is the only real flag.
        /// </summary>
        KeepExisting = 0,
        OverrideExisting = 1
    }
}
