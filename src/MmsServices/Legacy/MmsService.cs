using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "QueryParam", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class QueryParam : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private string QueryField;

        [OptionalField]
        private DataItem[] ParamField;

        [OptionalField]
        private Nullable<bool> ScalarField;

        [OptionalField]
        private Nullable<int> TransactionField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string Query
        {
            get
            {
                return this.QueryField;
            }
            set
            {
                this.QueryField = value;
            }
        }

        [DataMember(Order = 1)]
        public DataItem[] Param
        {
            get
            {
                return this.ParamField;
            }
            set
            {
                this.ParamField = value;
            }
        }

        [DataMember(Order = 2)]
        public Nullable<bool> Scalar
        {
            get
            {
                return this.ScalarField;
            }
            set
            {
                this.ScalarField = value;
            }
        }

        [DataMember(Order = 3)]
        public Nullable<int> Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                this.TransactionField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "BatchQueryResult", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public struct BatchQueryResult : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private string[][][] ResultSetsField;

        [OptionalField]
        private int ErrorField;

        [OptionalField]
        private MapItemContract[][] MappingsField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string[][][] ResultSets
        {
            get
            {
                return this.ResultSetsField;
            }
            set
            {
                this.ResultSetsField = value;
            }
        }

        [DataMember(Order = 1)]
        public int Error
        {
            get
            {
                return this.ErrorField;
            }
            set
            {
                this.ErrorField = value;
            }
        }

        [DataMember(Order = 2)]
        public MapItemContract[][] Mappings
        {
            get
            {
                return this.MappingsField;
            }
            set
            {
                this.MappingsField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "CheckLoginParamContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class CheckLoginParamContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private string UserNameField;

        [OptionalField]
        private string PasswordField;

        [OptionalField]
        private bool WinAuthField;

        [OptionalField]
        private bool MasterAdminField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string UserName
        {
            get
            {
                return this.UserNameField;
            }
            set
            {
                this.UserNameField = value;
            }
        }

        [DataMember(Order = 1)]
        public string Password
        {
            get
            {
                return this.PasswordField;
            }
            set
            {
                this.PasswordField = value;
            }
        }

        [DataMember(Order = 2)]
        public bool WinAuth
        {
            get
            {
                return this.WinAuthField;
            }
            set
            {
                this.WinAuthField = value;
            }
        }

        [DataMember(Order = 3)]
        public bool MasterAdmin
        {
            get
            {
                return this.MasterAdminField;
            }
            set
            {
                this.MasterAdminField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "CheckLoginResultContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class CheckLoginResultContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private bool ResultField;

        [OptionalField]
        private int RightsField;

        [OptionalField]
        private Nullable<int> ErrorCodeField;

        [OptionalField]
        private string TokenField;

        [OptionalField]
        private string TenantNameField;

        [OptionalField]
        private Nullable<long> TenantIdField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public bool Result
        {
            get
            {
                return this.ResultField;
            }
            set
            {
                this.ResultField = value;
            }
        }

        [DataMember]
        public int Rights
        {
            get
            {
                return this.RightsField;
            }
            set
            {
                this.RightsField = value;
            }
        }

        [DataMember(Order = 2)]
        public Nullable<int> ErrorCode
        {
            get
            {
                return this.ErrorCodeField;
            }
            set
            {
                this.ErrorCodeField = value;
            }
        }

        [DataMember(Order = 3)]
        public string Token
        {
            get
            {
                return this.TokenField;
            }
            set
            {
                this.TokenField = value;
            }
        }

        [DataMember(Order = 4)]
        public string TenantName
        {
            get
            {
                return this.TenantNameField;
            }
            set
            {
                this.TenantNameField = value;
            }
        }

        [DataMember(Order = 5)]
        public Nullable<long> TenantId
        {
            get
            {
                return this.TenantIdField;
            }
            set
            {
                this.TenantIdField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "GetMmsInfoResultContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class GetMmsInfoResultContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private string MmsVersionField;

        [OptionalField]
        private string AdminUpdateVersionField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string MmsVersion
        {
            get
            {
                return this.MmsVersionField;
            }
            set
            {
                this.MmsVersionField = value;
            }
        }

        [DataMember(Order = 1)]
        public string AdminUpdateVersion
        {
            get
            {
                return this.AdminUpdateVersionField;
            }
            set
            {
                this.AdminUpdateVersionField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "GetServerStateParamContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class GetServerStateParamContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "GetUpdateFileListParamContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class GetUpdateFileListParamContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private ClientType TypeField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public ClientType Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                this.TypeField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "GetUpdateFileListResultContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class GetUpdateFileListResultContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private string[] FilesField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string[] Files
        {
            get
            {
                return this.FilesField;
            }
            set
            {
                this.FilesField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "GetUpdateFileParamContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class GetUpdateFileParamContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private ClientType TypeField;

        [OptionalField]
        private string FileNameField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public ClientType Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                this.TypeField = value;
            }
        }

        [DataMember(Order = 1)]
        public string FileName
        {
            get
            {
                return this.FileNameField;
            }
            set
            {
                this.FileNameField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "DataItem", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class DataItem : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "MapItemContract", Namespace = "http://contracts.dalnolio.de/mms")]
    [Serializable]
    [DebuggerStepThrough]
    public class MapItemContract : IExtensibleDataObject
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ClientType", Namespace = "http://contracts.dalnolio.de/mms")]
    public enum ClientType : int
    {
        [EnumMember]
        Admin = 0,
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://services.dalnolio.de/mms/admin", ConfigurationName = "MmsServiceAdmin")]
    public interface MmsServiceAdmin
    {
        [OperationContract(Action = "http://services.dalnolio.de/mms/admin/MmsServiceAdmin/GetMmsInfo", ReplyAction = "http://services.dalnolio.de/mms/admin/MmsServiceAdmin/GetMmsInfoResponse")]
        GetMmsInfoResultContract GetMmsInfo();

        [OperationContract(Action = "http://services.dalnolio.de/mms/admin/MmsServiceAdmin/GetServerState", ReplyAction = "http://services.dalnolio.de/mms/admin/MmsServiceAdmin/GetServerStateResponse")]
        ServerStateDataContract GetServerState(GetServerStateParamContract param);

        [OperationContract(Action = "http://services.dalnolio.de/mms/admin/MmsServiceAdmin/GetUpdateFileList", ReplyAction = "http://services.dalnolio.de/mms/admin/MmsServiceAdmin/GetUpdateFileListResponse")]
        GetUpdateFileListResultContract GetUpdateFileList(GetUpdateFileListParamContract param);
    }
}
