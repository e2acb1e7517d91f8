namespace SelbeVan.SeldaNorServiceReference {
    using System;
    using System.Threading.Tasks;
    using System.ServiceModel;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="TDilyPoziceEx", Namespace="http://schemas.datacontract.org/2004/07/SeldaNorService")]
    public partial class TDilyPoziceEx {
        
        [System.Runtime.Serialization.DataMemberAttribute()] public System.Guid DilPoziceID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public System.Guid PoziceZakazky { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public System.Guid Dil { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public string Oznaceni { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public string Nazev { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public decimal Mnozstvi { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public decimal Cena { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public string CisloSkupiny { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()] public string CisloPodskupiny { get; set; }
    }
    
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
        
        public SeldaNorServiceClient() : 
                base(SeldaNorServiceClient.GetDefaultBinding(), SeldaNorServiceClient.GetDefaultEndpointAddress()) {
        }
        
        public SeldaNorServiceClient(string endpointConfigurationName) : 
                base(SeldaNorServiceClient.GetDefaultBinding(), SeldaNorServiceClient.GetDefaultEndpointAddress()) {
        }
        
        public SeldaNorServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(SeldaNorServiceClient.GetDefaultBinding(), new System.ServiceModel.EndpointAddress(remoteAddress)) {
        }
        
        public SeldaNorServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(SeldaNorServiceClient.GetDefaultBinding(), remoteAddress) {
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
        
        // No .NET Framework config file: BasicHttpBinding and the address from the appSettings key "SeldaNorServiceAddress".
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return new System.ServiceModel.BasicHttpBinding() { MaxReceivedMessageSize = int.MaxValue };
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return new System.ServiceModel.EndpointAddress(System.Configuration.ConfigurationManager.AppSettings["SeldaNorServiceAddress"]);
        }
    }
}
