// The message contracts and the template type of PAGAgreementSoap, written from their callers
// (ZPr.cs, reference.cs, GdprZpracovatelskaSmlouvaKlient): the request and response bodies that
// getAgreement and getSigned carry.
namespace TestZprSml.PAGA {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="agreementtemplate", Namespace="http://agreements.example/")]
    public class agreementtemplate {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string version { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public byte[] text { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class getAgreementRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getAgreement", Namespace="http://agreements.example/", Order=0)]
        public getAgreementRequestBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://agreements.example/")]
    public class getAgreementRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public product product;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string agreementtype;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class getAgreementResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getAgreementResponse", Namespace="http://agreements.example/", Order=0)]
        public getAgreementResponseBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://agreements.example/")]
    public class getAgreementResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public agreementtemplate getAgreementResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class getSignedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getSigned", Namespace="http://agreements.example/", Order=0)]
        public getSignedRequestBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://agreements.example/")]
    public class getSignedRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public typeID typeID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string identifikator;
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class getSignedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getSignedResponse", Namespace="http://agreements.example/", Order=0)]
        public getSignedResponseBody Body;
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://agreements.example/")]
    public class getSignedResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public pagSigned getSignedResult;
    }
}
