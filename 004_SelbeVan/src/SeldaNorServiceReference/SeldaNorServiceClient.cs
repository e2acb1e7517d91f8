namespace SelbeVan.SeldaNorServiceReference {
    using System;
    using System.Threading.Tasks;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SeldaNorServiceReference.ISeldaNorService")]
    public partial interface ISeldaNorService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISeldaNorService/Calc", ReplyAction="http://tempuri.org/ISeldaNorService/CalcResponse")]
        void Calc(System.Guid PoziceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISeldaNorService/Calc", ReplyAction="http://tempuri.org/ISeldaNorService/CalcResponse")]
        System.Threading.Tasks.Task CalcAsync(System.Guid PoziceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISeldaNorService/AddZakazka", ReplyAction="http://tempuri.org/ISeldaNorService/AddZakazkaResponse")]
        TDilyPoziceEx[] AddZakazka(System.Guid zakazkaID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISeldaNorService/AddZakazka", ReplyAction="http://tempuri.org/ISeldaNorService/AddZakazkaResponse")]
        System.Threading.Tasks.Task<TDilyPoziceEx[]> AddZakazkaAsync(System.Guid zakazkaID);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SeldaNorServiceClient : System.ServiceModel.ClientBase<ISeldaNorService>, ISeldaNorService {
        
        public SeldaNorServiceClient() {
        }
        
        public SeldaNorServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SeldaNorServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SeldaNorServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SeldaNorServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void Calc(System.Guid PoziceID) {
            base.Channel.Calc(PoziceID);
        }
        
        public System.Threading.Tasks.Task CalcAsync(System.Guid PoziceID) {
            return base.Channel.CalcAsync(PoziceID);
        }
        
        public TDilyPoziceEx[] AddZakazka(System.Guid zakazkaID) {
            return base.Channel.AddZakazka(zakazkaID);
        }
        
        public System.Threading.Tasks.Task<TDilyPoziceEx[]> AddZakazkaAsync(System.Guid zakazkaID) {
            return base.Channel.AddZakazkaAsync(zakazkaID);
        }
    }
}
