/*
 * Holds the editor's saved GUI state and the records used to save navigator tree nodes. GUIData
 * writes its fields together with a version number through ISerializable. Its deserialization
 * constructor passes through two chained methods to GUIData_V1, which checks that number before
 * reading the same keys back. NodePersist uses default field serialization, so its field names and
 * types form the stored format.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace PowerLanguage.Editor.persist {
    [Serializable]
    class GUIData : ISerializable {
        public System.Drawing.Rectangle main_form_rect;
        public System.Windows.Forms.FormWindowState window_state;
        /// <summary>
        /// These four arrays are stored as opaque blobs, and this class neither builds nor reads
        /// their contents.
        /// </summary>
        public byte[] open_studies;
        public byte[] dock_layout;
        public byte[] navigator_nodes;
        public byte[] editor_settings;

        /// <summary>
        /// Written on save and compared on load, where any stored value lower than this is
        /// rejected.
        /// </summary>
        public const int ThisClassVersion = 8;

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("ThisClassVersion", ThisClassVersion);

            info.AddValue("main_form_rect", main_form_rect);
            info.AddValue("window_state", window_state);
            info.AddValue("open_studies", open_studies);
            info.AddValue("dock_layout", dock_layout);
            info.AddValue("navigator_nodes", navigator_nodes);
            info.AddValue("editor_settings", editor_settings);
        }

        #endregion


        public GUIData() { }

        /// <summary>
        /// Only GUIData_V1 does the work. The version read here and in GUIData_V2 is not used.
        /// </summary>
        protected GUIData(SerializationInfo info, StreamingContext context) {
            int ClassVersionFromStorage = info.GetInt32("ThisClassVersion");
            this.GUIData_V2(info, context);
        }


        private void GUIData_V2(SerializationInfo info, StreamingContext context) {
            int ClassVersionFromStorage = info.GetInt32("ThisClassVersion");
            this.GUIData_V1(info, context);
        }

        private  void GUIData_V1(SerializationInfo info, StreamingContext context) {
            int ClassVersionFromStorage = info.GetInt32("ThisClassVersion");
            // A stored version of 7 throws IncompatibleVersionException, while 8 or higher is read
            // with the current keys. A missing key makes GetValue throw SerializationException.
            if (ClassVersionFromStorage < ThisClassVersion)
                throw new IncompatibleVersionException("Version of the file is not supported. Please install a fresh PowerLanguage editor NET.");

            main_form_rect      = (System.Drawing.Rectangle )   info.GetValue("main_form_rect", typeof(System.Drawing.Rectangle));
            window_state        = (System.Windows.Forms.FormWindowState)   info.GetValue("window_state", typeof(System.Windows.Forms.FormWindowState));
            open_studies        = (byte [])  info.GetValue("open_studies", typeof(byte[]));
            dock_layout         = (byte [])  info.GetValue("dock_layout", typeof(byte[]));
            navigator_nodes     = (byte [])  info.GetValue("navigator_nodes", typeof(byte[]));
            editor_settings     = (byte [])  info.GetValue("editor_settings", typeof(byte[]));
        }
    }


    /// <summary>
    /// The formatter serializes this class field by field, so renaming or retyping a field changes
    /// which saved data can be read back into it. Name, kind and expanded state are fixed at
    /// construction. The child flags and the consistency sign can be changed afterwards.
    /// </summary>
    [Serializable]
    class NodePersist {

        readonly private string name;
        readonly private navigator.StudiesNode.ModelType type;
        readonly private bool is_expanded;
        private bool is_last_shild;
        private bool has_childs;
        private bool data_consistency_sign;


        public NodePersist(string _name, navigator.StudiesNode.ModelType _type, bool _expandState, bool _has_childs) {
            this.name = _name;
            this.type = _type;
            this.is_expanded = _expandState;
            this.has_childs = _has_childs;
        }

        #region public members
        public bool Data_consistency_sign {
            get { return data_consistency_sign; }
            set { data_consistency_sign = value; }
        }
        public bool Has_childs {
            get { return has_childs;}
            set { has_childs = value; }
        }
        public bool Is_expanded {
            get { return is_expanded; }
        }
        public bool Is_last_shild {
            get { return is_last_shild; }
            set { is_last_shild = value; }
        }
        public string Name {
            get { return name; }
        }
        public navigator.StudiesNode.ModelType FolderType {
            get { return type; }
        }

        #endregion public members
    }

}
