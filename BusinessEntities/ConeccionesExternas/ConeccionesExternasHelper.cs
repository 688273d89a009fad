#pragma warning disable 1591

namespace ConeccionesExternas {
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="ConeccionesExternas.WCF", ConfigurationName="IService1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IService1 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/MessagesMobiletoDB", ReplyAction="http://tempuri.org/IService1/MessagesMobiletoDBResponse")]
        ConeccionesExternas.MessagesMobiletoDBResponse MessagesMobiletoDB(ConeccionesExternas.MessagesMobiletoDBRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/MessagesMobiletoDB", ReplyAction="http://tempuri.org/IService1/MessagesMobiletoDBResponse")]
        System.IAsyncResult BeginMessagesMobiletoDB(ConeccionesExternas.MessagesMobiletoDBRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.MessagesMobiletoDBResponse EndMessagesMobiletoDB(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/MessagesMobiletoDB_2", ReplyAction="http://tempuri.org/IService1/MessagesMobiletoDB_2Response")]
        ConeccionesExternas.MessagesMobiletoDB_2Response MessagesMobiletoDB_2(ConeccionesExternas.MessagesMobiletoDB_2Request request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/MessagesMobiletoDB_2", ReplyAction="http://tempuri.org/IService1/MessagesMobiletoDB_2Response")]
        System.IAsyncResult BeginMessagesMobiletoDB_2(ConeccionesExternas.MessagesMobiletoDB_2Request request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.MessagesMobiletoDB_2Response EndMessagesMobiletoDB_2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/MessagesDBtoMobile", ReplyAction="http://tempuri.org/IService1/MessagesDBtoMobileResponse")]
        ConeccionesExternas.MessagesDBtoMobileResponse MessagesDBtoMobile(ConeccionesExternas.MessagesDBtoMobileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/MessagesDBtoMobile", ReplyAction="http://tempuri.org/IService1/MessagesDBtoMobileResponse")]
        System.IAsyncResult BeginMessagesDBtoMobile(ConeccionesExternas.MessagesDBtoMobileRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.MessagesDBtoMobileResponse EndMessagesDBtoMobile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdateTableOUT", ReplyAction="http://tempuri.org/IService1/UpdateTableOUTResponse")]
        ConeccionesExternas.UpdateTableOUTResponse UpdateTableOUT(ConeccionesExternas.UpdateTableOUTRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/UpdateTableOUT", ReplyAction="http://tempuri.org/IService1/UpdateTableOUTResponse")]
        System.IAsyncResult BeginUpdateTableOUT(ConeccionesExternas.UpdateTableOUTRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.UpdateTableOUTResponse EndUpdateTableOUT(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdateTableOUT_2", ReplyAction="http://tempuri.org/IService1/UpdateTableOUT_2Response")]
        ConeccionesExternas.UpdateTableOUT_2Response UpdateTableOUT_2(ConeccionesExternas.UpdateTableOUT_2Request request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/UpdateTableOUT_2", ReplyAction="http://tempuri.org/IService1/UpdateTableOUT_2Response")]
        System.IAsyncResult BeginUpdateTableOUT_2(ConeccionesExternas.UpdateTableOUT_2Request request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.UpdateTableOUT_2Response EndUpdateTableOUT_2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdateTableOUT_3", ReplyAction="http://tempuri.org/IService1/UpdateTableOUT_3Response")]
        ConeccionesExternas.UpdateTableOUT_3Response UpdateTableOUT_3(ConeccionesExternas.UpdateTableOUT_3Request request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/UpdateTableOUT_3", ReplyAction="http://tempuri.org/IService1/UpdateTableOUT_3Response")]
        System.IAsyncResult BeginUpdateTableOUT_3(ConeccionesExternas.UpdateTableOUT_3Request request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.UpdateTableOUT_3Response EndUpdateTableOUT_3(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/MensajePanico", ReplyAction="http://tempuri.org/IService1/MensajePanicoResponse")]
        ConeccionesExternas.MensajePanicoResponse MensajePanico(ConeccionesExternas.MensajePanicoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/MensajePanico", ReplyAction="http://tempuri.org/IService1/MensajePanicoResponse")]
        System.IAsyncResult BeginMensajePanico(ConeccionesExternas.MensajePanicoRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.MensajePanicoResponse EndMensajePanico(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/MensajePanico_2", ReplyAction="http://tempuri.org/IService1/MensajePanico_2Response")]
        ConeccionesExternas.MensajePanico_2Response MensajePanico_2(ConeccionesExternas.MensajePanico_2Request request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/MensajePanico_2", ReplyAction="http://tempuri.org/IService1/MensajePanico_2Response")]
        System.IAsyncResult BeginMensajePanico_2(ConeccionesExternas.MensajePanico_2Request request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.MensajePanico_2Response EndMensajePanico_2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/LoginRetail", ReplyAction="http://tempuri.org/IService1/LoginRetailResponse")]
        ConeccionesExternas.LoginRetailResponse LoginRetail(ConeccionesExternas.LoginRetailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/LoginRetail", ReplyAction="http://tempuri.org/IService1/LoginRetailResponse")]
        System.IAsyncResult BeginLoginRetail(ConeccionesExternas.LoginRetailRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.LoginRetailResponse EndLoginRetail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdateTBT_IDMobile_Cliente", ReplyAction="http://tempuri.org/IService1/UpdateTBT_IDMobile_ClienteResponse")]
        ConeccionesExternas.UpdateTBT_IDMobile_ClienteResponse UpdateTBT_IDMobile_Cliente(ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/UpdateTBT_IDMobile_Cliente", ReplyAction="http://tempuri.org/IService1/UpdateTBT_IDMobile_ClienteResponse")]
        System.IAsyncResult BeginUpdateTBT_IDMobile_Cliente(ConeccionesExternas.UpdateTBT_IDMobile_ClienteRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.UpdateTBT_IDMobile_ClienteResponse EndUpdateTBT_IDMobile_Cliente(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdateTBT_IDMobile_Cliente_2", ReplyAction="http://tempuri.org/IService1/UpdateTBT_IDMobile_Cliente_2Response")]
        ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Response UpdateTBT_IDMobile_Cliente_2(ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/UpdateTBT_IDMobile_Cliente_2", ReplyAction="http://tempuri.org/IService1/UpdateTBT_IDMobile_Cliente_2Response")]
        System.IAsyncResult BeginUpdateTBT_IDMobile_Cliente_2(ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Request request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.UpdateTBT_IDMobile_Cliente_2Response EndUpdateTBT_IDMobile_Cliente_2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdateCell_IDMobile_Cliente", ReplyAction="http://tempuri.org/IService1/UpdateCell_IDMobile_ClienteResponse")]
        ConeccionesExternas.UpdateCell_IDMobile_ClienteResponse UpdateCell_IDMobile_Cliente(ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/UpdateCell_IDMobile_Cliente", ReplyAction="http://tempuri.org/IService1/UpdateCell_IDMobile_ClienteResponse")]
        System.IAsyncResult BeginUpdateCell_IDMobile_Cliente(ConeccionesExternas.UpdateCell_IDMobile_ClienteRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.UpdateCell_IDMobile_ClienteResponse EndUpdateCell_IDMobile_Cliente(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/LoginCell", ReplyAction="http://tempuri.org/IService1/LoginCellResponse")]
        ConeccionesExternas.LoginCellResponse LoginCell(ConeccionesExternas.LoginCellRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/LoginCell", ReplyAction="http://tempuri.org/IService1/LoginCellResponse")]
        System.IAsyncResult BeginLoginCell(ConeccionesExternas.LoginCellRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.LoginCellResponse EndLoginCell(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/LogoutCell", ReplyAction="http://tempuri.org/IService1/LogoutCellResponse")]
        ConeccionesExternas.LogoutCellResponse LogoutCell(ConeccionesExternas.LogoutCellRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/LogoutCell", ReplyAction="http://tempuri.org/IService1/LogoutCellResponse")]
        System.IAsyncResult BeginLogoutCell(ConeccionesExternas.LogoutCellRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.LogoutCellResponse EndLogoutCell(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_ObtenerMovilesGrupos", ReplyAction="http://tempuri.org/IService1/Cell_ObtenerMovilesGruposResponse")]
        ConeccionesExternas.Cell_ObtenerMovilesGruposResponse Cell_ObtenerMovilesGrupos(ConeccionesExternas.Cell_ObtenerMovilesGruposRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_ObtenerMovilesGrupos", ReplyAction="http://tempuri.org/IService1/Cell_ObtenerMovilesGruposResponse")]
        System.IAsyncResult BeginCell_ObtenerMovilesGrupos(ConeccionesExternas.Cell_ObtenerMovilesGruposRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_ObtenerMovilesGruposResponse EndCell_ObtenerMovilesGrupos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_ResumenFlota", ReplyAction="http://tempuri.org/IService1/Cell_ResumenFlotaResponse")]
        ConeccionesExternas.Cell_ResumenFlotaResponse Cell_ResumenFlota(ConeccionesExternas.Cell_ResumenFlotaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_ResumenFlota", ReplyAction="http://tempuri.org/IService1/Cell_ResumenFlotaResponse")]
        System.IAsyncResult BeginCell_ResumenFlota(ConeccionesExternas.Cell_ResumenFlotaRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_ResumenFlotaResponse EndCell_ResumenFlota(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_ResumenAlarmas", ReplyAction="http://tempuri.org/IService1/Cell_ResumenAlarmasResponse")]
        ConeccionesExternas.Cell_ResumenAlarmasResponse Cell_ResumenAlarmas(ConeccionesExternas.Cell_ResumenAlarmasRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_ResumenAlarmas", ReplyAction="http://tempuri.org/IService1/Cell_ResumenAlarmasResponse")]
        System.IAsyncResult BeginCell_ResumenAlarmas(ConeccionesExternas.Cell_ResumenAlarmasRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_ResumenAlarmasResponse EndCell_ResumenAlarmas(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_Seguimiento", ReplyAction="http://tempuri.org/IService1/Cell_SeguimientoResponse")]
        ConeccionesExternas.Cell_SeguimientoResponse Cell_Seguimiento(ConeccionesExternas.Cell_SeguimientoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_Seguimiento", ReplyAction="http://tempuri.org/IService1/Cell_SeguimientoResponse")]
        System.IAsyncResult BeginCell_Seguimiento(ConeccionesExternas.Cell_SeguimientoRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_SeguimientoResponse EndCell_Seguimiento(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_AuditoriaResumen", ReplyAction="http://tempuri.org/IService1/Cell_AuditoriaResumenResponse")]
        ConeccionesExternas.Cell_AuditoriaResumenResponse Cell_AuditoriaResumen(ConeccionesExternas.Cell_AuditoriaResumenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_AuditoriaResumen", ReplyAction="http://tempuri.org/IService1/Cell_AuditoriaResumenResponse")]
        System.IAsyncResult BeginCell_AuditoriaResumen(ConeccionesExternas.Cell_AuditoriaResumenRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_AuditoriaResumenResponse EndCell_AuditoriaResumen(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_AuditoriaDetalle", ReplyAction="http://tempuri.org/IService1/Cell_AuditoriaDetalleResponse")]
        ConeccionesExternas.Cell_AuditoriaDetalleResponse Cell_AuditoriaDetalle(ConeccionesExternas.Cell_AuditoriaDetalleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_AuditoriaDetalle", ReplyAction="http://tempuri.org/IService1/Cell_AuditoriaDetalleResponse")]
        System.IAsyncResult BeginCell_AuditoriaDetalle(ConeccionesExternas.Cell_AuditoriaDetalleRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_AuditoriaDetalleResponse EndCell_AuditoriaDetalle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_RptVelocidad", ReplyAction="http://tempuri.org/IService1/Cell_RptVelocidadResponse")]
        ConeccionesExternas.Cell_RptVelocidadResponse Cell_RptVelocidad(ConeccionesExternas.Cell_RptVelocidadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_RptVelocidad", ReplyAction="http://tempuri.org/IService1/Cell_RptVelocidadResponse")]
        System.IAsyncResult BeginCell_RptVelocidad(ConeccionesExternas.Cell_RptVelocidadRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_RptVelocidadResponse EndCell_RptVelocidad(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_RptDetencion", ReplyAction="http://tempuri.org/IService1/Cell_RptDetencionResponse")]
        ConeccionesExternas.Cell_RptDetencionResponse Cell_RptDetencion(ConeccionesExternas.Cell_RptDetencionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_RptDetencion", ReplyAction="http://tempuri.org/IService1/Cell_RptDetencionResponse")]
        System.IAsyncResult BeginCell_RptDetencion(ConeccionesExternas.Cell_RptDetencionRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_RptDetencionResponse EndCell_RptDetencion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_RptAlertas", ReplyAction="http://tempuri.org/IService1/Cell_RptAlertasResponse")]
        ConeccionesExternas.Cell_RptAlertasResponse Cell_RptAlertas(ConeccionesExternas.Cell_RptAlertasRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_RptAlertas", ReplyAction="http://tempuri.org/IService1/Cell_RptAlertasResponse")]
        System.IAsyncResult BeginCell_RptAlertas(ConeccionesExternas.Cell_RptAlertasRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_RptAlertasResponse EndCell_RptAlertas(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Cell_EnviaComando", ReplyAction="http://tempuri.org/IService1/Cell_EnviaComandoResponse")]
        ConeccionesExternas.Cell_EnviaComandoResponse Cell_EnviaComando(ConeccionesExternas.Cell_EnviaComandoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IService1/Cell_EnviaComando", ReplyAction="http://tempuri.org/IService1/Cell_EnviaComandoResponse")]
        System.IAsyncResult BeginCell_EnviaComando(ConeccionesExternas.Cell_EnviaComandoRequest request, System.AsyncCallback callback, object asyncState);
        
        ConeccionesExternas.Cell_EnviaComandoResponse EndCell_EnviaComando(System.IAsyncResult result);
    }
}

#pragma warning restore 1591
