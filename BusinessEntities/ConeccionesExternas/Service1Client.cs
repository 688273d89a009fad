namespace ConeccionesExternas
{
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service1Client : System.ServiceModel.ClientBase<ConeccionesExternas.IService1>, ConeccionesExternas.IService1
    {
        public Service1Client()
        {
        }

#if NETFRAMEWORK // WCF for .NET reads no configuration file: these constructors exist on .NET Framework only
        public Service1Client(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public Service1Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public Service1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
#endif
        
        public Service1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MessagesMobiletoDBResponse ConeccionesExternas.IService1.MessagesMobiletoDB(ConeccionesExternas.MessagesMobiletoDBRequest request)
        {
            return base.Channel.MessagesMobiletoDB(request);
        }
        
        public int[] MessagesMobiletoDB(string idMobile, string serializedMessageList)
        {
            ConeccionesExternas.MessagesMobiletoDBRequest inValue = new ConeccionesExternas.MessagesMobiletoDBRequest();
            inValue.idMobile = idMobile;
            inValue.serializedMessageList = serializedMessageList;
            ConeccionesExternas.MessagesMobiletoDBResponse retVal = ((ConeccionesExternas.IService1)(this)).MessagesMobiletoDB(inValue);
            return retVal.MessagesMobiletoDBResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginMessagesMobiletoDB(ConeccionesExternas.MessagesMobiletoDBRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMessagesMobiletoDB(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginMessagesMobiletoDB(string idMobile, string serializedMessageList, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.MessagesMobiletoDBRequest inValue = new ConeccionesExternas.MessagesMobiletoDBRequest();
            inValue.idMobile = idMobile;
            inValue.serializedMessageList = serializedMessageList;
            return ((ConeccionesExternas.IService1)(this)).BeginMessagesMobiletoDB(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MessagesMobiletoDBResponse ConeccionesExternas.IService1.EndMessagesMobiletoDB(System.IAsyncResult result)
        {
            return base.Channel.EndMessagesMobiletoDB(result);
        }
        
        public int[] EndMessagesMobiletoDB(System.IAsyncResult result)
        {
            ConeccionesExternas.MessagesMobiletoDBResponse retVal = ((ConeccionesExternas.IService1)(this)).EndMessagesMobiletoDB(result);
            return retVal.MessagesMobiletoDBResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MessagesMobiletoDB_2Response ConeccionesExternas.IService1.MessagesMobiletoDB_2(ConeccionesExternas.MessagesMobiletoDB_2Request request)
        {
            return base.Channel.MessagesMobiletoDB_2(request);
        }
        
        public string MessagesMobiletoDB_2(string idMobile, string serializedMessageList)
        {
            ConeccionesExternas.MessagesMobiletoDB_2Request inValue = new ConeccionesExternas.MessagesMobiletoDB_2Request();
            inValue.idMobile = idMobile;
            inValue.serializedMessageList = serializedMessageList;
            ConeccionesExternas.MessagesMobiletoDB_2Response retVal = ((ConeccionesExternas.IService1)(this)).MessagesMobiletoDB_2(inValue);
            return retVal.MessagesMobiletoDB_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginMessagesMobiletoDB_2(ConeccionesExternas.MessagesMobiletoDB_2Request request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMessagesMobiletoDB_2(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginMessagesMobiletoDB_2(string idMobile, string serializedMessageList, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.MessagesMobiletoDB_2Request inValue = new ConeccionesExternas.MessagesMobiletoDB_2Request();
            inValue.idMobile = idMobile;
            inValue.serializedMessageList = serializedMessageList;
            return ((ConeccionesExternas.IService1)(this)).BeginMessagesMobiletoDB_2(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MessagesMobiletoDB_2Response ConeccionesExternas.IService1.EndMessagesMobiletoDB_2(System.IAsyncResult result)
        {
            return base.Channel.EndMessagesMobiletoDB_2(result);
        }
        
        public string EndMessagesMobiletoDB_2(System.IAsyncResult result)
        {
            ConeccionesExternas.MessagesMobiletoDB_2Response retVal = ((ConeccionesExternas.IService1)(this)).EndMessagesMobiletoDB_2(result);
            return retVal.MessagesMobiletoDB_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MessagesDBtoMobileResponse ConeccionesExternas.IService1.MessagesDBtoMobile(ConeccionesExternas.MessagesDBtoMobileRequest request)
        {
            return base.Channel.MessagesDBtoMobile(request);
        }
        
        public string MessagesDBtoMobile(string idMobile)
        {
            ConeccionesExternas.MessagesDBtoMobileRequest inValue = new ConeccionesExternas.MessagesDBtoMobileRequest();
            inValue.idMobile = idMobile;
            ConeccionesExternas.MessagesDBtoMobileResponse retVal = ((ConeccionesExternas.IService1)(this)).MessagesDBtoMobile(inValue);
            return retVal.MessagesDBtoMobileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginMessagesDBtoMobile(ConeccionesExternas.MessagesDBtoMobileRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMessagesDBtoMobile(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginMessagesDBtoMobile(string idMobile, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.MessagesDBtoMobileRequest inValue = new ConeccionesExternas.MessagesDBtoMobileRequest();
            inValue.idMobile = idMobile;
            return ((ConeccionesExternas.IService1)(this)).BeginMessagesDBtoMobile(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MessagesDBtoMobileResponse ConeccionesExternas.IService1.EndMessagesDBtoMobile(System.IAsyncResult result)
        {
            return base.Channel.EndMessagesDBtoMobile(result);
        }
        
        public string EndMessagesDBtoMobile(System.IAsyncResult result)
        {
            ConeccionesExternas.MessagesDBtoMobileResponse retVal = ((ConeccionesExternas.IService1)(this)).EndMessagesDBtoMobile(result);
            return retVal.MessagesDBtoMobileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTableOUTResponse ConeccionesExternas.IService1.UpdateTableOUT(ConeccionesExternas.UpdateTableOUTRequest request)
        {
            return base.Channel.UpdateTableOUT(request);
        }
        
        public bool UpdateTableOUT(string idMobile, int[] listIDMensajes)
        {
            ConeccionesExternas.UpdateTableOUTRequest inValue = new ConeccionesExternas.UpdateTableOUTRequest();
            inValue.idMobile = idMobile;
            inValue.listIDMensajes = listIDMensajes;
            ConeccionesExternas.UpdateTableOUTResponse retVal = ((ConeccionesExternas.IService1)(this)).UpdateTableOUT(inValue);
            return retVal.UpdateTableOUTResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginUpdateTableOUT(ConeccionesExternas.UpdateTableOUTRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateTableOUT(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginUpdateTableOUT(string idMobile, int[] listIDMensajes, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.UpdateTableOUTRequest inValue = new ConeccionesExternas.UpdateTableOUTRequest();
            inValue.idMobile = idMobile;
            inValue.listIDMensajes = listIDMensajes;
            return ((ConeccionesExternas.IService1)(this)).BeginUpdateTableOUT(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTableOUTResponse ConeccionesExternas.IService1.EndUpdateTableOUT(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateTableOUT(result);
        }
        
        public bool EndUpdateTableOUT(System.IAsyncResult result)
        {
            ConeccionesExternas.UpdateTableOUTResponse retVal = ((ConeccionesExternas.IService1)(this)).EndUpdateTableOUT(result);
            return retVal.UpdateTableOUTResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTableOUT_2Response ConeccionesExternas.IService1.UpdateTableOUT_2(ConeccionesExternas.UpdateTableOUT_2Request request)
        {
            return base.Channel.UpdateTableOUT_2(request);
        }
        
        public string UpdateTableOUT_2(string idMobile, int[] listIDMensajes)
        {
            ConeccionesExternas.UpdateTableOUT_2Request inValue = new ConeccionesExternas.UpdateTableOUT_2Request();
            inValue.idMobile = idMobile;
            inValue.listIDMensajes = listIDMensajes;
            ConeccionesExternas.UpdateTableOUT_2Response retVal = ((ConeccionesExternas.IService1)(this)).UpdateTableOUT_2(inValue);
            return retVal.UpdateTableOUT_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginUpdateTableOUT_2(ConeccionesExternas.UpdateTableOUT_2Request request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateTableOUT_2(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginUpdateTableOUT_2(string idMobile, int[] listIDMensajes, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.UpdateTableOUT_2Request inValue = new ConeccionesExternas.UpdateTableOUT_2Request();
            inValue.idMobile = idMobile;
            inValue.listIDMensajes = listIDMensajes;
            return ((ConeccionesExternas.IService1)(this)).BeginUpdateTableOUT_2(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTableOUT_2Response ConeccionesExternas.IService1.EndUpdateTableOUT_2(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateTableOUT_2(result);
        }
        
        public string EndUpdateTableOUT_2(System.IAsyncResult result)
        {
            ConeccionesExternas.UpdateTableOUT_2Response retVal = ((ConeccionesExternas.IService1)(this)).EndUpdateTableOUT_2(result);
            return retVal.UpdateTableOUT_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTableOUT_3Response ConeccionesExternas.IService1.UpdateTableOUT_3(ConeccionesExternas.UpdateTableOUT_3Request request)
        {
            return base.Channel.UpdateTableOUT_3(request);
        }
        
        public string UpdateTableOUT_3(string idMobile, string listIDMensajesString)
        {
            ConeccionesExternas.UpdateTableOUT_3Request inValue = new ConeccionesExternas.UpdateTableOUT_3Request();
            inValue.idMobile = idMobile;
            inValue.listIDMensajesString = listIDMensajesString;
            ConeccionesExternas.UpdateTableOUT_3Response retVal = ((ConeccionesExternas.IService1)(this)).UpdateTableOUT_3(inValue);
            return retVal.UpdateTableOUT_3Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginUpdateTableOUT_3(ConeccionesExternas.UpdateTableOUT_3Request request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateTableOUT_3(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginUpdateTableOUT_3(string idMobile, string listIDMensajesString, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.UpdateTableOUT_3Request inValue = new ConeccionesExternas.UpdateTableOUT_3Request();
            inValue.idMobile = idMobile;
            inValue.listIDMensajesString = listIDMensajesString;
            return ((ConeccionesExternas.IService1)(this)).BeginUpdateTableOUT_3(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTableOUT_3Response ConeccionesExternas.IService1.EndUpdateTableOUT_3(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateTableOUT_3(result);
        }
        
        public string EndUpdateTableOUT_3(System.IAsyncResult result)
        {
            ConeccionesExternas.UpdateTableOUT_3Response retVal = ((ConeccionesExternas.IService1)(this)).EndUpdateTableOUT_3(result);
            return retVal.UpdateTableOUT_3Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MensajePanicoResponse ConeccionesExternas.IService1.MensajePanico(ConeccionesExternas.MensajePanicoRequest request)
        {
            return base.Channel.MensajePanico(request);
        }
        
        public bool MensajePanico(string idMobile, string serializedMessage)
        {
            ConeccionesExternas.MensajePanicoRequest inValue = new ConeccionesExternas.MensajePanicoRequest();
            inValue.idMobile = idMobile;
            inValue.serializedMessage = serializedMessage;
            ConeccionesExternas.MensajePanicoResponse retVal = ((ConeccionesExternas.IService1)(this)).MensajePanico(inValue);
            return retVal.MensajePanicoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginMensajePanico(ConeccionesExternas.MensajePanicoRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMensajePanico(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginMensajePanico(string idMobile, string serializedMessage, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.MensajePanicoRequest inValue = new ConeccionesExternas.MensajePanicoRequest();
            inValue.idMobile = idMobile;
            inValue.serializedMessage = serializedMessage;
            return ((ConeccionesExternas.IService1)(this)).BeginMensajePanico(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MensajePanicoResponse ConeccionesExternas.IService1.EndMensajePanico(System.IAsyncResult result)
        {
            return base.Channel.EndMensajePanico(result);
        }
        
        public bool EndMensajePanico(System.IAsyncResult result)
        {
            ConeccionesExternas.MensajePanicoResponse retVal = ((ConeccionesExternas.IService1)(this)).EndMensajePanico(result);
            return retVal.MensajePanicoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MensajePanico_2Response ConeccionesExternas.IService1.MensajePanico_2(ConeccionesExternas.MensajePanico_2Request request)
        {
            return base.Channel.MensajePanico_2(request);
        }
        
        public string MensajePanico_2(string idMobile, string serializedMessage)
        {
            ConeccionesExternas.MensajePanico_2Request inValue = new ConeccionesExternas.MensajePanico_2Request();
            inValue.idMobile = idMobile;
            inValue.serializedMessage = serializedMessage;
            ConeccionesExternas.MensajePanico_2Response retVal = ((ConeccionesExternas.IService1)(this)).MensajePanico_2(inValue);
            return retVal.MensajePanico_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginMensajePanico_2(ConeccionesExternas.MensajePanico_2Request request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMensajePanico_2(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginMensajePanico_2(string idMobile, string serializedMessage, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.MensajePanico_2Request inValue = new ConeccionesExternas.MensajePanico_2Request();
            inValue.idMobile = idMobile;
            inValue.serializedMessage = serializedMessage;
            return ((ConeccionesExternas.IService1)(this)).BeginMensajePanico_2(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.MensajePanico_2Response ConeccionesExternas.IService1.EndMensajePanico_2(System.IAsyncResult result)
        {
            return base.Channel.EndMensajePanico_2(result);
        }
        
        public string EndMensajePanico_2(System.IAsyncResult result)
        {
            ConeccionesExternas.MensajePanico_2Response retVal = ((ConeccionesExternas.IService1)(this)).EndMensajePanico_2(result);
            return retVal.MensajePanico_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.LoginRetailResponse ConeccionesExternas.IService1.LoginRetail(ConeccionesExternas.LoginRetailRequest request)
        {
            return base.Channel.LoginRetail(request);
        }
        
        public string LoginRetail(string parametros)
        {
            ConeccionesExternas.LoginRetailRequest inValue = new ConeccionesExternas.LoginRetailRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.LoginRetailResponse retVal = ((ConeccionesExternas.IService1)(this)).LoginRetail(inValue);
            return retVal.LoginRetailResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginLoginRetail(ConeccionesExternas.LoginRetailRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginLoginRetail(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginLoginRetail(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.LoginRetailRequest inValue = new ConeccionesExternas.LoginRetailRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginLoginRetail(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.LoginRetailResponse ConeccionesExternas.IService1.EndLoginRetail(System.IAsyncResult result)
        {
            return base.Channel.EndLoginRetail(result);
        }
        
        public string EndLoginRetail(System.IAsyncResult result)
        {
            ConeccionesExternas.LoginRetailResponse retVal = ((ConeccionesExternas.IService1)(this)).EndLoginRetail(result);
            return retVal.LoginRetailResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTBT_IDMobile_ClienteResponse ConeccionesExternas.IService1.UpdateTBT_IDMobile_Cliente(ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest request)
        {
            return base.Channel.UpdateTBT_IDMobile_Cliente(request);
        }
        
        public bool UpdateTBT_IDMobile_Cliente(string idMobile, string idGCM)
        {
            ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest inValue = new ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest();
            inValue.idMobile = idMobile;
            inValue.idGCM = idGCM;
            ConeccionesExternas.UpdateTBT_IDMobile_ClienteResponse retVal = ((ConeccionesExternas.IService1)(this)).UpdateTBT_IDMobile_Cliente(inValue);
            return retVal.UpdateTBT_IDMobile_ClienteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginUpdateTBT_IDMobile_Cliente(ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateTBT_IDMobile_Cliente(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginUpdateTBT_IDMobile_Cliente(string idMobile, string idGCM, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest inValue = new ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest();
            inValue.idMobile = idMobile;
            inValue.idGCM = idGCM;
            return ((ConeccionesExternas.IService1)(this)).BeginUpdateTBT_IDMobile_Cliente(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTBT_IDMobile_ClienteResponse ConeccionesExternas.IService1.EndUpdateTBT_IDMobile_Cliente(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateTBT_IDMobile_Cliente(result);
        }
        
        public bool EndUpdateTBT_IDMobile_Cliente(System.IAsyncResult result)
        {
            ConeccionesExternas.UpdateTBT_IDMobile_ClienteResponse retVal = ((ConeccionesExternas.IService1)(this)).EndUpdateTBT_IDMobile_Cliente(result);
            return retVal.UpdateTBT_IDMobile_ClienteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Response ConeccionesExternas.IService1.UpdateTBT_IDMobile_Cliente_2(ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request request)
        {
            return base.Channel.UpdateTBT_IDMobile_Cliente_2(request);
        }
        
        public string UpdateTBT_IDMobile_Cliente_2(string idMobile, string idGCM)
        {
            ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request inValue = new ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request();
            inValue.idMobile = idMobile;
            inValue.idGCM = idGCM;
            ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Response retVal = ((ConeccionesExternas.IService1)(this)).UpdateTBT_IDMobile_Cliente_2(inValue);
            return retVal.UpdateTBT_IDMobile_Cliente_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginUpdateTBT_IDMobile_Cliente_2(ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateTBT_IDMobile_Cliente_2(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginUpdateTBT_IDMobile_Cliente_2(string idMobile, string idGCM, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request inValue = new ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request();
            inValue.idMobile = idMobile;
            inValue.idGCM = idGCM;
            return ((ConeccionesExternas.IService1)(this)).BeginUpdateTBT_IDMobile_Cliente_2(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Response ConeccionesExternas.IService1.EndUpdateTBT_IDMobile_Cliente_2(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateTBT_IDMobile_Cliente_2(result);
        }
        
        public string EndUpdateTBT_IDMobile_Cliente_2(System.IAsyncResult result)
        {
            ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Response retVal = ((ConeccionesExternas.IService1)(this)).EndUpdateTBT_IDMobile_Cliente_2(result);
            return retVal.UpdateTBT_IDMobile_Cliente_2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateCell_IDMobile_ClienteResponse ConeccionesExternas.IService1.UpdateCell_IDMobile_Cliente(ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest request)
        {
            return base.Channel.UpdateCell_IDMobile_Cliente(request);
        }
        
        public string UpdateCell_IDMobile_Cliente(string idMobile, string idGCM)
        {
            ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest inValue = new ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest();
            inValue.idMobile = idMobile;
            inValue.idGCM = idGCM;
            ConeccionesExternas.UpdateCell_IDMobile_ClienteResponse retVal = ((ConeccionesExternas.IService1)(this)).UpdateCell_IDMobile_Cliente(inValue);
            return retVal.UpdateCell_IDMobile_ClienteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginUpdateCell_IDMobile_Cliente(ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateCell_IDMobile_Cliente(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginUpdateCell_IDMobile_Cliente(string idMobile, string idGCM, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest inValue = new ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest();
            inValue.idMobile = idMobile;
            inValue.idGCM = idGCM;
            return ((ConeccionesExternas.IService1)(this)).BeginUpdateCell_IDMobile_Cliente(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.UpdateCell_IDMobile_ClienteResponse ConeccionesExternas.IService1.EndUpdateCell_IDMobile_Cliente(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateCell_IDMobile_Cliente(result);
        }
        
        public string EndUpdateCell_IDMobile_Cliente(System.IAsyncResult result)
        {
            ConeccionesExternas.UpdateCell_IDMobile_ClienteResponse retVal = ((ConeccionesExternas.IService1)(this)).EndUpdateCell_IDMobile_Cliente(result);
            return retVal.UpdateCell_IDMobile_ClienteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.LoginCellResponse ConeccionesExternas.IService1.LoginCell(ConeccionesExternas.LoginCellRequest request)
        {
            return base.Channel.LoginCell(request);
        }
        
        public string LoginCell(string parametros)
        {
            ConeccionesExternas.LoginCellRequest inValue = new ConeccionesExternas.LoginCellRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.LoginCellResponse retVal = ((ConeccionesExternas.IService1)(this)).LoginCell(inValue);
            return retVal.LoginCellResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginLoginCell(ConeccionesExternas.LoginCellRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginLoginCell(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginLoginCell(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.LoginCellRequest inValue = new ConeccionesExternas.LoginCellRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginLoginCell(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.LoginCellResponse ConeccionesExternas.IService1.EndLoginCell(System.IAsyncResult result)
        {
            return base.Channel.EndLoginCell(result);
        }
        
        public string EndLoginCell(System.IAsyncResult result)
        {
            ConeccionesExternas.LoginCellResponse retVal = ((ConeccionesExternas.IService1)(this)).EndLoginCell(result);
            return retVal.LoginCellResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.LogoutCellResponse ConeccionesExternas.IService1.LogoutCell(ConeccionesExternas.LogoutCellRequest request)
        {
            return base.Channel.LogoutCell(request);
        }
        
        public string LogoutCell(string idMobile)
        {
            ConeccionesExternas.LogoutCellRequest inValue = new ConeccionesExternas.LogoutCellRequest();
            inValue.idMobile = idMobile;
            ConeccionesExternas.LogoutCellResponse retVal = ((ConeccionesExternas.IService1)(this)).LogoutCell(inValue);
            return retVal.LogoutCellResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginLogoutCell(ConeccionesExternas.LogoutCellRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginLogoutCell(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginLogoutCell(string idMobile, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.LogoutCellRequest inValue = new ConeccionesExternas.LogoutCellRequest();
            inValue.idMobile = idMobile;
            return ((ConeccionesExternas.IService1)(this)).BeginLogoutCell(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.LogoutCellResponse ConeccionesExternas.IService1.EndLogoutCell(System.IAsyncResult result)
        {
            return base.Channel.EndLogoutCell(result);
        }
        
        public string EndLogoutCell(System.IAsyncResult result)
        {
            ConeccionesExternas.LogoutCellResponse retVal = ((ConeccionesExternas.IService1)(this)).EndLogoutCell(result);
            return retVal.LogoutCellResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_ObtenerMovilesGruposResponse ConeccionesExternas.IService1.Cell_ObtenerMovilesGrupos(ConeccionesExternas.Cell_ObtenerMovilesGruposRequest request)
        {
            return base.Channel.Cell_ObtenerMovilesGrupos(request);
        }
        
        public string Cell_ObtenerMovilesGrupos(string idMobile)
        {
            ConeccionesExternas.Cell_ObtenerMovilesGruposRequest inValue = new ConeccionesExternas.Cell_ObtenerMovilesGruposRequest();
            inValue.idMobile = idMobile;
            ConeccionesExternas.Cell_ObtenerMovilesGruposResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_ObtenerMovilesGrupos(inValue);
            return retVal.Cell_ObtenerMovilesGruposResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_ObtenerMovilesGrupos(ConeccionesExternas.Cell_ObtenerMovilesGruposRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_ObtenerMovilesGrupos(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_ObtenerMovilesGrupos(string idMobile, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_ObtenerMovilesGruposRequest inValue = new ConeccionesExternas.Cell_ObtenerMovilesGruposRequest();
            inValue.idMobile = idMobile;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_ObtenerMovilesGrupos(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_ObtenerMovilesGruposResponse ConeccionesExternas.IService1.EndCell_ObtenerMovilesGrupos(System.IAsyncResult result)
        {
            return base.Channel.EndCell_ObtenerMovilesGrupos(result);
        }
        
        public string EndCell_ObtenerMovilesGrupos(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_ObtenerMovilesGruposResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_ObtenerMovilesGrupos(result);
            return retVal.Cell_ObtenerMovilesGruposResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_ResumenFlotaResponse ConeccionesExternas.IService1.Cell_ResumenFlota(ConeccionesExternas.Cell_ResumenFlotaRequest request)
        {
            return base.Channel.Cell_ResumenFlota(request);
        }
        
        public string Cell_ResumenFlota(string idMobile)
        {
            ConeccionesExternas.Cell_ResumenFlotaRequest inValue = new ConeccionesExternas.Cell_ResumenFlotaRequest();
            inValue.idMobile = idMobile;
            ConeccionesExternas.Cell_ResumenFlotaResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_ResumenFlota(inValue);
            return retVal.Cell_ResumenFlotaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_ResumenFlota(ConeccionesExternas.Cell_ResumenFlotaRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_ResumenFlota(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_ResumenFlota(string idMobile, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_ResumenFlotaRequest inValue = new ConeccionesExternas.Cell_ResumenFlotaRequest();
            inValue.idMobile = idMobile;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_ResumenFlota(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_ResumenFlotaResponse ConeccionesExternas.IService1.EndCell_ResumenFlota(System.IAsyncResult result)
        {
            return base.Channel.EndCell_ResumenFlota(result);
        }
        
        public string EndCell_ResumenFlota(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_ResumenFlotaResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_ResumenFlota(result);
            return retVal.Cell_ResumenFlotaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_ResumenAlarmasResponse ConeccionesExternas.IService1.Cell_ResumenAlarmas(ConeccionesExternas.Cell_ResumenAlarmasRequest request)
        {
            return base.Channel.Cell_ResumenAlarmas(request);
        }
        
        public string Cell_ResumenAlarmas(string idMobile)
        {
            ConeccionesExternas.Cell_ResumenAlarmasRequest inValue = new ConeccionesExternas.Cell_ResumenAlarmasRequest();
            inValue.idMobile = idMobile;
            ConeccionesExternas.Cell_ResumenAlarmasResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_ResumenAlarmas(inValue);
            return retVal.Cell_ResumenAlarmasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_ResumenAlarmas(ConeccionesExternas.Cell_ResumenAlarmasRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_ResumenAlarmas(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_ResumenAlarmas(string idMobile, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_ResumenAlarmasRequest inValue = new ConeccionesExternas.Cell_ResumenAlarmasRequest();
            inValue.idMobile = idMobile;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_ResumenAlarmas(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_ResumenAlarmasResponse ConeccionesExternas.IService1.EndCell_ResumenAlarmas(System.IAsyncResult result)
        {
            return base.Channel.EndCell_ResumenAlarmas(result);
        }
        
        public string EndCell_ResumenAlarmas(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_ResumenAlarmasResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_ResumenAlarmas(result);
            return retVal.Cell_ResumenAlarmasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_SeguimientoResponse ConeccionesExternas.IService1.Cell_Seguimiento(ConeccionesExternas.Cell_SeguimientoRequest request)
        {
            return base.Channel.Cell_Seguimiento(request);
        }
        
        public string Cell_Seguimiento(string parametros)
        {
            ConeccionesExternas.Cell_SeguimientoRequest inValue = new ConeccionesExternas.Cell_SeguimientoRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.Cell_SeguimientoResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_Seguimiento(inValue);
            return retVal.Cell_SeguimientoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_Seguimiento(ConeccionesExternas.Cell_SeguimientoRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_Seguimiento(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_Seguimiento(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_SeguimientoRequest inValue = new ConeccionesExternas.Cell_SeguimientoRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_Seguimiento(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_SeguimientoResponse ConeccionesExternas.IService1.EndCell_Seguimiento(System.IAsyncResult result)
        {
            return base.Channel.EndCell_Seguimiento(result);
        }
        
        public string EndCell_Seguimiento(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_SeguimientoResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_Seguimiento(result);
            return retVal.Cell_SeguimientoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_AuditoriaResumenResponse ConeccionesExternas.IService1.Cell_AuditoriaResumen(ConeccionesExternas.Cell_AuditoriaResumenRequest request)
        {
            return base.Channel.Cell_AuditoriaResumen(request);
        }
        
        public string Cell_AuditoriaResumen(string parametros)
        {
            ConeccionesExternas.Cell_AuditoriaResumenRequest inValue = new ConeccionesExternas.Cell_AuditoriaResumenRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.Cell_AuditoriaResumenResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_AuditoriaResumen(inValue);
            return retVal.Cell_AuditoriaResumenResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_AuditoriaResumen(ConeccionesExternas.Cell_AuditoriaResumenRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_AuditoriaResumen(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_AuditoriaResumen(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_AuditoriaResumenRequest inValue = new ConeccionesExternas.Cell_AuditoriaResumenRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_AuditoriaResumen(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_AuditoriaResumenResponse ConeccionesExternas.IService1.EndCell_AuditoriaResumen(System.IAsyncResult result)
        {
            return base.Channel.EndCell_AuditoriaResumen(result);
        }
        
        public string EndCell_AuditoriaResumen(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_AuditoriaResumenResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_AuditoriaResumen(result);
            return retVal.Cell_AuditoriaResumenResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_AuditoriaDetalleResponse ConeccionesExternas.IService1.Cell_AuditoriaDetalle(ConeccionesExternas.Cell_AuditoriaDetalleRequest request)
        {
            return base.Channel.Cell_AuditoriaDetalle(request);
        }
        
        public string Cell_AuditoriaDetalle(string parametros)
        {
            ConeccionesExternas.Cell_AuditoriaDetalleRequest inValue = new ConeccionesExternas.Cell_AuditoriaDetalleRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.Cell_AuditoriaDetalleResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_AuditoriaDetalle(inValue);
            return retVal.Cell_AuditoriaDetalleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_AuditoriaDetalle(ConeccionesExternas.Cell_AuditoriaDetalleRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_AuditoriaDetalle(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_AuditoriaDetalle(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_AuditoriaDetalleRequest inValue = new ConeccionesExternas.Cell_AuditoriaDetalleRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_AuditoriaDetalle(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_AuditoriaDetalleResponse ConeccionesExternas.IService1.EndCell_AuditoriaDetalle(System.IAsyncResult result)
        {
            return base.Channel.EndCell_AuditoriaDetalle(result);
        }
        
        public string EndCell_AuditoriaDetalle(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_AuditoriaDetalleResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_AuditoriaDetalle(result);
            return retVal.Cell_AuditoriaDetalleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_RptVelocidadResponse ConeccionesExternas.IService1.Cell_RptVelocidad(ConeccionesExternas.Cell_RptVelocidadRequest request)
        {
            return base.Channel.Cell_RptVelocidad(request);
        }
        
        public string Cell_RptVelocidad(string parametros)
        {
            ConeccionesExternas.Cell_RptVelocidadRequest inValue = new ConeccionesExternas.Cell_RptVelocidadRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.Cell_RptVelocidadResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_RptVelocidad(inValue);
            return retVal.Cell_RptVelocidadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_RptVelocidad(ConeccionesExternas.Cell_RptVelocidadRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_RptVelocidad(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_RptVelocidad(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_RptVelocidadRequest inValue = new ConeccionesExternas.Cell_RptVelocidadRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_RptVelocidad(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_RptVelocidadResponse ConeccionesExternas.IService1.EndCell_RptVelocidad(System.IAsyncResult result)
        {
            return base.Channel.EndCell_RptVelocidad(result);
        }
        
        public string EndCell_RptVelocidad(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_RptVelocidadResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_RptVelocidad(result);
            return retVal.Cell_RptVelocidadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_RptDetencionResponse ConeccionesExternas.IService1.Cell_RptDetencion(ConeccionesExternas.Cell_RptDetencionRequest request)
        {
            return base.Channel.Cell_RptDetencion(request);
        }
        
        public string Cell_RptDetencion(string parametros)
        {
            ConeccionesExternas.Cell_RptDetencionRequest inValue = new ConeccionesExternas.Cell_RptDetencionRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.Cell_RptDetencionResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_RptDetencion(inValue);
            return retVal.Cell_RptDetencionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_RptDetencion(ConeccionesExternas.Cell_RptDetencionRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_RptDetencion(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_RptDetencion(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_RptDetencionRequest inValue = new ConeccionesExternas.Cell_RptDetencionRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_RptDetencion(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_RptDetencionResponse ConeccionesExternas.IService1.EndCell_RptDetencion(System.IAsyncResult result)
        {
            return base.Channel.EndCell_RptDetencion(result);
        }
        
        public string EndCell_RptDetencion(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_RptDetencionResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_RptDetencion(result);
            return retVal.Cell_RptDetencionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_RptAlertasResponse ConeccionesExternas.IService1.Cell_RptAlertas(ConeccionesExternas.Cell_RptAlertasRequest request)
        {
            return base.Channel.Cell_RptAlertas(request);
        }
        
        public string Cell_RptAlertas(string parametros)
        {
            ConeccionesExternas.Cell_RptAlertasRequest inValue = new ConeccionesExternas.Cell_RptAlertasRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.Cell_RptAlertasResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_RptAlertas(inValue);
            return retVal.Cell_RptAlertasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_RptAlertas(ConeccionesExternas.Cell_RptAlertasRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_RptAlertas(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_RptAlertas(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_RptAlertasRequest inValue = new ConeccionesExternas.Cell_RptAlertasRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_RptAlertas(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_RptAlertasResponse ConeccionesExternas.IService1.EndCell_RptAlertas(System.IAsyncResult result)
        {
            return base.Channel.EndCell_RptAlertas(result);
        }
        
        public string EndCell_RptAlertas(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_RptAlertasResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_RptAlertas(result);
            return retVal.Cell_RptAlertasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_EnviaComandoResponse ConeccionesExternas.IService1.Cell_EnviaComando(ConeccionesExternas.Cell_EnviaComandoRequest request)
        {
            return base.Channel.Cell_EnviaComando(request);
        }
        
        public string Cell_EnviaComando(string parametros)
        {
            ConeccionesExternas.Cell_EnviaComandoRequest inValue = new ConeccionesExternas.Cell_EnviaComandoRequest();
            inValue.parametros = parametros;
            ConeccionesExternas.Cell_EnviaComandoResponse retVal = ((ConeccionesExternas.IService1)(this)).Cell_EnviaComando(inValue);
            return retVal.Cell_EnviaComandoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ConeccionesExternas.IService1.BeginCell_EnviaComando(ConeccionesExternas.Cell_EnviaComandoRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCell_EnviaComando(request, callback, asyncState);
        }
        
        public System.IAsyncResult BeginCell_EnviaComando(string parametros, System.AsyncCallback callback, object asyncState)
        {
            ConeccionesExternas.Cell_EnviaComandoRequest inValue = new ConeccionesExternas.Cell_EnviaComandoRequest();
            inValue.parametros = parametros;
            return ((ConeccionesExternas.IService1)(this)).BeginCell_EnviaComando(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConeccionesExternas.Cell_EnviaComandoResponse ConeccionesExternas.IService1.EndCell_EnviaComando(System.IAsyncResult result)
        {
            return base.Channel.EndCell_EnviaComando(result);
        }
        
        public string EndCell_EnviaComando(System.IAsyncResult result)
        {
            ConeccionesExternas.Cell_EnviaComandoResponse retVal = ((ConeccionesExternas.IService1)(this)).EndCell_EnviaComando(result);
            return retVal.Cell_EnviaComandoResult;
        }
    }
}
