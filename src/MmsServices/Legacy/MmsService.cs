using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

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
}
