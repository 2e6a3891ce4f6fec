namespace Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://services.dalnolio.de/mms/admin/file", ConfigurationName="MmsFileServiceAdmin")]
    public interface MmsFileServiceAdmin {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialExport", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialExportResponse")]
        Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportResult DbPartialExport(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialExport", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialExportResponse")]
        System.Threading.Tasks.Task<Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportResult> DbPartialExportAsync(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialImport", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialImportResponse")]
        Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportResult DbPartialImport(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialImport", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/DbPartialImportResponse")]
        System.Threading.Tasks.Task<Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportResult> DbPartialImportAsync(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetLocalFile", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetLocalFileResponse")]
        System.IO.Stream GetLocalFile(string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetLocalFile", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetLocalFileResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetLocalFileAsync(string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetUpdateFile", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetUpdateFileResponse")]
        System.IO.Stream GetUpdateFile(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.GetUpdateFileParamContract param);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetUpdateFile", ReplyAction="http://services.dalnolio.de/mms/admin/file/MmsFileServiceAdmin/GetUpdateFileResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetUpdateFileAsync(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.GetUpdateFileParamContract param);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DbPartialExportParamContract", WrapperNamespace="http://contracts.dalnolio.de/mms", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DbPartialExportParam {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://services.dalnolio.de/mms/admin/file")]
        public int ExportType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://services.dalnolio.de/mms/admin/file")]
        public int NetgroupId;
        
        public DbPartialExportParam() {
        }
        
        public DbPartialExportParam(int ExportType, int NetgroupId) {
            this.ExportType = ExportType;
            this.NetgroupId = NetgroupId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DbPartialExportResultContract", WrapperNamespace="http://contracts.dalnolio.de/mms", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DbPartialExportResult {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services.dalnolio.de/mms/admin/file", Order=0)]
        public System.IO.Stream File;
        
        public DbPartialExportResult() {
        }
        
        public DbPartialExportResult(System.IO.Stream File) {
            this.File = File;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DbPartialImportParamContract", WrapperNamespace="http://contracts.dalnolio.de/mms", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DbPartialImportParam {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://services.dalnolio.de/mms/admin/file")]
        public bool CompleteTree;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://services.dalnolio.de/mms/admin/file")]
        public int ImportType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://services.dalnolio.de/mms/admin/file")]
        public int NetgroupId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://services.dalnolio.de/mms/admin/file", Order=0)]
        public System.IO.Stream File;

        public DbPartialImportParam() {
        }
        
        public DbPartialImportParam(bool CompleteTree, int ImportType, int NetgroupId, System.IO.Stream File) {
            this.CompleteTree = CompleteTree;
            this.ImportType = ImportType;
            this.NetgroupId = NetgroupId;
            this.File = File;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DbPartialImportResultContract", WrapperNamespace="http://contracts.dalnolio.de/mms", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DbPartialImportResult {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://services.dalnolio.de/mms/admin/file")]
        public int State;
        
        public DbPartialImportResult() {
        }
        
        public DbPartialImportResult(int State) {
            this.State = State;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MmsFileServiceAdminClient : System.ServiceModel.ClientBase<Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin>, Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin {

        public MmsFileServiceAdminClient() {
        }
        
        public MmsFileServiceAdminClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {

        }
        
        public MmsFileServiceAdminClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MmsFileServiceAdminClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MmsFileServiceAdminClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportResult Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin.DbPartialExport(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam request) {
            return base.Channel.DbPartialExport(request);
        }
        
        public System.IO.Stream DbPartialExport(int ExportType, int NetgroupId) {
            Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam inValue = new Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam();
            inValue.ExportType = ExportType;
            inValue.NetgroupId = NetgroupId;
            Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportResult retVal = ((Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin)(this)).DbPartialExport(inValue);
            return retVal.File;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportResult> Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin.DbPartialExportAsync(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam request) {
            return base.Channel.DbPartialExportAsync(request);
        }
        
        public System.Threading.Tasks.Task<Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportResult> DbPartialExportAsync(int ExportType, int NetgroupId) {
            Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam inValue = new Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialExportParam();
            inValue.ExportType = ExportType;
            inValue.NetgroupId = NetgroupId;
            return ((Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin)(this)).DbPartialExportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportResult Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin.DbPartialImport(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam request) {
            return base.Channel.DbPartialImport(request);
        }
        
        public int DbPartialImport(bool CompleteTree, int ImportType, int NetgroupId, System.IO.Stream File) {
            Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam inValue = new Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam();
            inValue.CompleteTree = CompleteTree;
            inValue.ImportType = ImportType;
            inValue.NetgroupId = NetgroupId;
            inValue.File = File;
            Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportResult retVal = ((Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin)(this)).DbPartialImport(inValue);
            return retVal.State;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportResult> Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin.DbPartialImportAsync(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam request) {
            return base.Channel.DbPartialImportAsync(request);
        }
        
        public System.Threading.Tasks.Task<Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportResult> DbPartialImportAsync(bool CompleteTree, int ImportType, int NetgroupId, System.IO.Stream File) {
            Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam inValue = new Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.DbPartialImportParam();
            inValue.CompleteTree = CompleteTree;
            inValue.ImportType = ImportType;
            inValue.NetgroupId = NetgroupId;
            inValue.File = File;
            return ((Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.MmsFileServiceAdmin)(this)).DbPartialImportAsync(inValue);
        }
        
        public System.IO.Stream GetLocalFile(string fileName) {
            return base.Channel.GetLocalFile(fileName);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetLocalFileAsync(string fileName) {
            return base.Channel.GetLocalFileAsync(fileName);
        }
        
        public System.IO.Stream GetUpdateFile(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.GetUpdateFileParamContract param) {
            return base.Channel.GetUpdateFile(param);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetUpdateFileAsync(Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy.GetUpdateFileParamContract param) {
            return base.Channel.GetUpdateFileAsync(param);
        }
    }
}
