#pragma warning disable 1591

namespace TestZprSml.PAGA {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml;
    using altetro;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="pagSigned", Namespace="http://cml.melvilix.cz/")]
    public class pagSigned : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool to_signField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reasonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] customerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pdfagreementrefField;
        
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
        public bool to_sign {
            get {
                return this.to_signField;
            }
            set {
                if ((this.to_signField.Equals(value) != true)) {
                    this.to_signField = value;
                    this.RaisePropertyChanged("to_sign");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string reason {
            get {
                return this.reasonField;
            }
            set {
                if ((object.ReferenceEquals(this.reasonField, value) != true)) {
                    this.reasonField = value;
                    this.RaisePropertyChanged("reason");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] customer {
            get {
                return this.customerField;
            }
            set {
                if ((object.ReferenceEquals(this.customerField, value) != true)) {
                    this.customerField = value;
                    this.RaisePropertyChanged("customer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string pdfagreementref {
            get {
                return this.pdfagreementrefField;
            }
            set {
                if ((object.ReferenceEquals(this.pdfagreementrefField, value) != true)) {
                    this.pdfagreementrefField = value;
                    this.RaisePropertyChanged("pdfagreementref");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PAGAgreementSoapClient : System.ServiceModel.ClientBase<PAGAgreementSoap>, PAGAgreementSoap {
        
        public PAGAgreementSoapClient() {
        }
        
        public PAGAgreementSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PAGAgreementSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PAGAgreementSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PAGAgreementSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAgreementResponse PAGAgreementSoap.getAgreement(getAgreementRequest request) {
            return base.Channel.getAgreement(request);
        }
        
        public agreementtemplate getAgreement(product product, string agreementtype) {
            getAgreementRequest inValue = new getAgreementRequest();
            inValue.Body = new getAgreementRequestBody();
            inValue.Body.product = product;
            inValue.Body.agreementtype = agreementtype;
            getAgreementResponse retVal = ((PAGAgreementSoap)(this)).getAgreement(inValue);
            return retVal.Body.getAgreementResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSignedResponse PAGAgreementSoap.getSigned(getSignedRequest request) {
            return base.Channel.getSigned(request);
        }
        
        public pagSigned getSigned(typeID typeID, string identifikator) {
            getSignedRequest inValue = new getSignedRequest();
            inValue.Body = new getSignedRequestBody();
            inValue.Body.typeID = typeID;
            inValue.Body.identifikator = identifikator;
            getSignedResponse retVal = ((PAGAgreementSoap)(this)).getSigned(inValue);
            return retVal.Body.getSignedResult;
        }
    }
}
