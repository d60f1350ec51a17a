namespace PrireVio.BridaRoServiceRef {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectionParams", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class ConnectionParams : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HttpIPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort HttpPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort PortField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HttpIP {
            get {
                return this.HttpIPField;
            }
            set {
                this.HttpIPField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort HttpPort {
            get {
                return this.HttpPortField;
            }
            set {
                this.HttpPortField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IP {
            get {
                return this.IPField;
            }
            set {
                this.IPField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort Port {
            get {
                return this.PortField;
            }
            set {
                this.PortField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Order", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class Order : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int QField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int actionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double limitPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double stopPriceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Q {
            get {
                return this.QField;
            }
            set {
                this.QField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double limitPrice {
            get {
                return this.limitPriceField;
            }
            set {
                this.limitPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double stopPrice {
            get {
                return this.stopPriceField;
            }
            set {
                this.stopPriceField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DOMData", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class DOMData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double[] askPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] askQField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double bayPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] bayQField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double[] askP {
            get {
                return this.askPField;
            }
            set {
                this.askPField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] askQ {
            get {
                return this.askQField;
            }
            set {
                this.askQField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double bayP {
            get {
                return this.bayPField;
            }
            set {
                this.bayPField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] bayQ {
            get {
                return this.bayQField;
            }
            set {
                this.bayQField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RTTick", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class RTTick : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double askField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int askSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double bidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int bidSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string symbol_hashField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime timeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ask {
            get {
                return this.askField;
            }
            set {
                this.askField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int askSize {
            get {
                return this.askSizeField;
            }
            set {
                this.askSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double bid {
            get {
                return this.bidField;
            }
            set {
                this.bidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int bidSize {
            get {
                return this.bidSizeField;
            }
            set {
                this.bidSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string symbol_hash {
            get {
                return this.symbol_hashField;
            }
            set {
                this.symbol_hashField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HBar", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class HBar : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double closeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double highField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double lowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double openField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime timeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int volumeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double close {
            get {
                return this.closeField;
            }
            set {
                this.closeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double high {
            get {
                return this.highField;
            }
            set {
                this.highField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double low {
            get {
                return this.lowField;
            }
            set {
                this.lowField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double open {
            get {
                return this.openField;
            }
            set {
                this.openField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HTick", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class HTick : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double askField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double bidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime timeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ask {
            get {
                return this.askField;
            }
            set {
                this.askField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double bid {
            get {
                return this.bidField;
            }
            set {
                this.bidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SLData", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class SLData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string infoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Symbol", Namespace="http://schemas.datacontract.org/2004/07/BridaRoService")]
    [System.SerializableAttribute()]
    public partial class Symbol : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string hash_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string hash_id {
            get {
                return this.hash_idField;
            }
            set {
                this.hash_idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
