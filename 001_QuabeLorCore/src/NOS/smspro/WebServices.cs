#pragma warning disable 1591

namespace QuabeLor.Core.NOS.smspro {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WebServicesSoap", Namespace="http://smspro.optimus.pt/smspro/")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DeliveryReport))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(LogMessage))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(User))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ReplyStr))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Reply))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(List))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Campaign))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(MemberData))]
    public partial class WebServices : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SetListStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddListMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddListMSISDNOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListMSISDNSOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignRepliesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignUnreadRepliesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateListOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveListMSISDNOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveListAllMSISDNOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUserDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateListMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateListMSISDNOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateUserDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback CalculateNextRunOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLogMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendSMSOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCampaignSelIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendSMSSelIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIdentifiersOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddListAllMSISDNOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetListMSISDNSFrgnOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveListMSISDNFrgnOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateListMSISDNFrgnOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumCreateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumUpdateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumActivateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumDeactivateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumAddCodeToCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumRemoveCodeOfCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumGetCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback AdAeternumGetCampaignsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCampaignDeliveryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeliveryReportsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendWapPushOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCampaignAutoReplyOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCampaignAutoDedicatedReplyOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCampaignWapPushOperationCompleted;
        
        private System.Threading.SendOrPostCallback TerminateCampaignOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public WebServices() {
            this.Url = global::QuabeLor.Core.Properties.Settings.Default.QuabeLor_Core_Nos_smspro_WebServices;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event SetListStatusCompletedEventHandler SetListStatusCompleted;
        
        /// <remarks/>
        public event AddListMemberCompletedEventHandler AddListMemberCompleted;
        
        /// <remarks/>
        public event AddListMSISDNCompletedEventHandler AddListMSISDNCompleted;
        
        /// <remarks/>
        public event CancelCampaignCompletedEventHandler CancelCampaignCompleted;
        
        /// <remarks/>
        public event DeleteCampaignCompletedEventHandler DeleteCampaignCompleted;
        
        /// <remarks/>
        public event GetClientStatusCompletedEventHandler GetClientStatusCompleted;
        
        /// <remarks/>
        public event CreateUserCompletedEventHandler CreateUserCompleted;
        
        /// <remarks/>
        public event GetCampaignStatusCompletedEventHandler GetCampaignStatusCompleted;
        
        /// <remarks/>
        public event GetCampaignsCompletedEventHandler GetCampaignsCompleted;
        
        /// <remarks/>
        public event GetListsCompletedEventHandler GetListsCompleted;
        
        /// <remarks/>
        public event GetListMSISDNSCompletedEventHandler GetListMSISDNSCompleted;
        
        /// <remarks/>
        public event GetCampaignRepliesCompletedEventHandler GetCampaignRepliesCompleted;
        
        /// <remarks/>
        public event GetCampaignUnreadRepliesCompletedEventHandler GetCampaignUnreadRepliesCompleted;
        
        /// <remarks/>
        public event GetUsersCompletedEventHandler GetUsersCompleted;
        
        /// <remarks/>
        public event CreateListCompletedEventHandler CreateListCompleted;
        
        /// <remarks/>
        public event RemoveListMSISDNCompletedEventHandler RemoveListMSISDNCompleted;
        
        /// <remarks/>
        public event RemoveListAllMSISDNCompletedEventHandler RemoveListAllMSISDNCompleted;
        
        /// <remarks/>
        public event SendCampaignCompletedEventHandler SendCampaignCompleted;
        
        /// <remarks/>
        public event SetUserDataCompletedEventHandler SetUserDataCompleted;
        
        /// <remarks/>
        public event UpdateListMemberCompletedEventHandler UpdateListMemberCompleted;
        
        /// <remarks/>
        public event UpdateListMSISDNCompletedEventHandler UpdateListMSISDNCompleted;
        
        /// <remarks/>
        public event UpdateUserDataCompletedEventHandler UpdateUserDataCompleted;
        
        /// <remarks/>
        public event CalculateNextRunCompletedEventHandler CalculateNextRunCompleted;
        
        /// <remarks/>
        public event GetLogMessagesCompletedEventHandler GetLogMessagesCompleted;
        
        /// <remarks/>
        public event SendSMSCompletedEventHandler SendSMSCompleted;
        
        /// <remarks/>
        public event SendCampaignSelIdCompletedEventHandler SendCampaignSelIdCompleted;
        
        /// <remarks/>
        public event SendSMSSelIdCompletedEventHandler SendSMSSelIdCompleted;
        
        /// <remarks/>
        public event GetIdentifiersCompletedEventHandler GetIdentifiersCompleted;
        
        /// <remarks/>
        public event AddListAllMSISDNCompletedEventHandler AddListAllMSISDNCompleted;
        
        /// <remarks/>
        public event GetListMSISDNSFrgnCompletedEventHandler GetListMSISDNSFrgnCompleted;
        
        /// <remarks/>
        public event RemoveListMSISDNFrgnCompletedEventHandler RemoveListMSISDNFrgnCompleted;
        
        /// <remarks/>
        public event UpdateListMSISDNFrgnCompletedEventHandler UpdateListMSISDNFrgnCompleted;
        
        /// <remarks/>
        public event AdAeternumCreateCampaignCompletedEventHandler AdAeternumCreateCampaignCompleted;
        
        /// <remarks/>
        public event AdAeternumUpdateCampaignCompletedEventHandler AdAeternumUpdateCampaignCompleted;
        
        /// <remarks/>
        public event AdAeternumActivateCampaignCompletedEventHandler AdAeternumActivateCampaignCompleted;
        
        /// <remarks/>
        public event AdAeternumDeactivateCampaignCompletedEventHandler AdAeternumDeactivateCampaignCompleted;
        
        /// <remarks/>
        public event AdAeternumAddCodeToCampaignCompletedEventHandler AdAeternumAddCodeToCampaignCompleted;
        
        /// <remarks/>
        public event AdAeternumRemoveCodeOfCampaignCompletedEventHandler AdAeternumRemoveCodeOfCampaignCompleted;
        
        /// <remarks/>
        public event AdAeternumGetCampaignCompletedEventHandler AdAeternumGetCampaignCompleted;
        
        /// <remarks/>
        public event AdAeternumGetCampaignsCompletedEventHandler AdAeternumGetCampaignsCompleted;
        
        /// <remarks/>
        public event SendCampaignDeliveryCompletedEventHandler SendCampaignDeliveryCompleted;
        
        /// <remarks/>
        public event GetDeliveryReportsCompletedEventHandler GetDeliveryReportsCompleted;
        
        /// <remarks/>
        public event SendWapPushCompletedEventHandler SendWapPushCompleted;
        
        /// <remarks/>
        public event SendCampaignAutoReplyCompletedEventHandler SendCampaignAutoReplyCompleted;
        
        /// <remarks/>
        public event SendCampaignAutoDedicatedReplyCompletedEventHandler SendCampaignAutoDedicatedReplyCompleted;
        
        /// <remarks/>
        public event SendCampaignWapPushCompletedEventHandler SendCampaignWapPushCompleted;
        
        /// <remarks/>
        public event TerminateCampaignCompletedEventHandler TerminateCampaignCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SetListStatus", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SetListStatus(string strUsername, string strPassword, int intListId, bool bolActive) {
            object[] results = this.Invoke("SetListStatus", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        bolActive});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SetListStatusAsync(string strUsername, string strPassword, int intListId, bool bolActive) {
            this.SetListStatusAsync(strUsername, strPassword, intListId, bolActive, null);
        }
        
        /// <remarks/>
        public void SetListStatusAsync(string strUsername, string strPassword, int intListId, bool bolActive, object userState) {
            if ((this.SetListStatusOperationCompleted == null)) {
                this.SetListStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetListStatusOperationCompleted);
            }
            this.InvokeAsync("SetListStatus", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        bolActive}, this.SetListStatusOperationCompleted, userState);
        }
        
        private void OnSetListStatusOperationCompleted(object arg) {
            if ((this.SetListStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetListStatusCompleted(this, new SetListStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AddListMember", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AddListMember(string strUsername, string strPassword, int intListId, MemberData[] intMSISDN) {
            object[] results = this.Invoke("AddListMember", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AddListMemberAsync(string strUsername, string strPassword, int intListId, MemberData[] intMSISDN) {
            this.AddListMemberAsync(strUsername, strPassword, intListId, intMSISDN, null);
        }
        
        /// <remarks/>
        public void AddListMemberAsync(string strUsername, string strPassword, int intListId, MemberData[] intMSISDN, object userState) {
            if ((this.AddListMemberOperationCompleted == null)) {
                this.AddListMemberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddListMemberOperationCompleted);
            }
            this.InvokeAsync("AddListMember", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN}, this.AddListMemberOperationCompleted, userState);
        }
        
        private void OnAddListMemberOperationCompleted(object arg) {
            if ((this.AddListMemberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddListMemberCompleted(this, new AddListMemberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AddListMSISDN", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AddListMSISDN(string strUsername, string strPassword, int intListId, int[] intMSISDN) {
            object[] results = this.Invoke("AddListMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AddListMSISDNAsync(string strUsername, string strPassword, int intListId, int[] intMSISDN) {
            this.AddListMSISDNAsync(strUsername, strPassword, intListId, intMSISDN, null);
        }
        
        /// <remarks/>
        public void AddListMSISDNAsync(string strUsername, string strPassword, int intListId, int[] intMSISDN, object userState) {
            if ((this.AddListMSISDNOperationCompleted == null)) {
                this.AddListMSISDNOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddListMSISDNOperationCompleted);
            }
            this.InvokeAsync("AddListMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN}, this.AddListMSISDNOperationCompleted, userState);
        }
        
        private void OnAddListMSISDNOperationCompleted(object arg) {
            if ((this.AddListMSISDNCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddListMSISDNCompleted(this, new AddListMSISDNCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/CancelCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int CancelCampaign(string strUsername, string strPassword, int intCampaignId) {
            object[] results = this.Invoke("CancelCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void CancelCampaignAsync(string strUsername, string strPassword, int intCampaignId) {
            this.CancelCampaignAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void CancelCampaignAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.CancelCampaignOperationCompleted == null)) {
                this.CancelCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelCampaignOperationCompleted);
            }
            this.InvokeAsync("CancelCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.CancelCampaignOperationCompleted, userState);
        }
        
        private void OnCancelCampaignOperationCompleted(object arg) {
            if ((this.CancelCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelCampaignCompleted(this, new CancelCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/DeleteCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int DeleteCampaign(string strUsername, string strPassword, int intCampaignId) {
            object[] results = this.Invoke("DeleteCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteCampaignAsync(string strUsername, string strPassword, int intCampaignId) {
            this.DeleteCampaignAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void DeleteCampaignAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.DeleteCampaignOperationCompleted == null)) {
                this.DeleteCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCampaignOperationCompleted);
            }
            this.InvokeAsync("DeleteCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.DeleteCampaignOperationCompleted, userState);
        }
        
        private void OnDeleteCampaignOperationCompleted(object arg) {
            if ((this.DeleteCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCampaignCompleted(this, new DeleteCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetClientStatus", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetClientStatus(string strUsername, string strPassword, out string strAccountNumber, out int intMSISDN, out string strSubscriptionDate, out string strPlanName, out bool bolOnNet, out bool bolPeriod, out string strCurrentDate, out int intUsedSms, out int intPlannedSms, out int intContractedSms, out int intFreeSms, out int intRollOverSms, out int intAvailableSms, out string strNextDate, out int intNextPlanned, out int intNextContracted, out int intNextFree, out int intNextAvailable) {
            object[] results = this.Invoke("GetClientStatus", new object[] {
                        strUsername,
                        strPassword});
            strAccountNumber = ((string)(results[1]));
            intMSISDN = ((int)(results[2]));
            strSubscriptionDate = ((string)(results[3]));
            strPlanName = ((string)(results[4]));
            bolOnNet = ((bool)(results[5]));
            bolPeriod = ((bool)(results[6]));
            strCurrentDate = ((string)(results[7]));
            intUsedSms = ((int)(results[8]));
            intPlannedSms = ((int)(results[9]));
            intContractedSms = ((int)(results[10]));
            intFreeSms = ((int)(results[11]));
            intRollOverSms = ((int)(results[12]));
            intAvailableSms = ((int)(results[13]));
            strNextDate = ((string)(results[14]));
            intNextPlanned = ((int)(results[15]));
            intNextContracted = ((int)(results[16]));
            intNextFree = ((int)(results[17]));
            intNextAvailable = ((int)(results[18]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetClientStatusAsync(string strUsername, string strPassword) {
            this.GetClientStatusAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void GetClientStatusAsync(string strUsername, string strPassword, object userState) {
            if ((this.GetClientStatusOperationCompleted == null)) {
                this.GetClientStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientStatusOperationCompleted);
            }
            this.InvokeAsync("GetClientStatus", new object[] {
                        strUsername,
                        strPassword}, this.GetClientStatusOperationCompleted, userState);
        }
        
        private void OnGetClientStatusOperationCompleted(object arg) {
            if ((this.GetClientStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientStatusCompleted(this, new GetClientStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/CreateUser", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int CreateUser(string strUsername, string strPassword, string strNewUsername, string strNewPassword, bool bolActive) {
            object[] results = this.Invoke("CreateUser", new object[] {
                        strUsername,
                        strPassword,
                        strNewUsername,
                        strNewPassword,
                        bolActive});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void CreateUserAsync(string strUsername, string strPassword, string strNewUsername, string strNewPassword, bool bolActive) {
            this.CreateUserAsync(strUsername, strPassword, strNewUsername, strNewPassword, bolActive, null);
        }
        
        /// <remarks/>
        public void CreateUserAsync(string strUsername, string strPassword, string strNewUsername, string strNewPassword, bool bolActive, object userState) {
            if ((this.CreateUserOperationCompleted == null)) {
                this.CreateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateUserOperationCompleted);
            }
            this.InvokeAsync("CreateUser", new object[] {
                        strUsername,
                        strPassword,
                        strNewUsername,
                        strNewPassword,
                        bolActive}, this.CreateUserOperationCompleted, userState);
        }
        
        private void OnCreateUserOperationCompleted(object arg) {
            if ((this.CreateUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateUserCompleted(this, new CreateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetCampaignStatus", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetCampaignStatus(string strUsername, string strPassword, int intCampaignId, out string strName, out string strCode, out string strMessage, out string strScheduleDate, out string strScheduleTime, out bool bolReply, out string strEndScheduleDate, out string strEndScheduleTime, out int intStatus, out bool bolConfirmation, out string strConfirmationMessage, out bool bolPays, out bool bolOverCharged, out bool bolAcceptsAll, out int intMessagesNumber, out int intListId, out string strListName, out int intListSize) {
            object[] results = this.Invoke("GetCampaignStatus", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            strName = ((string)(results[1]));
            strCode = ((string)(results[2]));
            strMessage = ((string)(results[3]));
            strScheduleDate = ((string)(results[4]));
            strScheduleTime = ((string)(results[5]));
            bolReply = ((bool)(results[6]));
            strEndScheduleDate = ((string)(results[7]));
            strEndScheduleTime = ((string)(results[8]));
            intStatus = ((int)(results[9]));
            bolConfirmation = ((bool)(results[10]));
            strConfirmationMessage = ((string)(results[11]));
            bolPays = ((bool)(results[12]));
            bolOverCharged = ((bool)(results[13]));
            bolAcceptsAll = ((bool)(results[14]));
            intMessagesNumber = ((int)(results[15]));
            intListId = ((int)(results[16]));
            strListName = ((string)(results[17]));
            intListSize = ((int)(results[18]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetCampaignStatusAsync(string strUsername, string strPassword, int intCampaignId) {
            this.GetCampaignStatusAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void GetCampaignStatusAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.GetCampaignStatusOperationCompleted == null)) {
                this.GetCampaignStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCampaignStatusOperationCompleted);
            }
            this.InvokeAsync("GetCampaignStatus", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.GetCampaignStatusOperationCompleted, userState);
        }
        
        private void OnGetCampaignStatusOperationCompleted(object arg) {
            if ((this.GetCampaignStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCampaignStatusCompleted(this, new GetCampaignStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetCampaigns", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetCampaigns(string strUsername, string strPassword, out Campaign[] Campaigns) {
            object[] results = this.Invoke("GetCampaigns", new object[] {
                        strUsername,
                        strPassword});
            Campaigns = ((Campaign[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetCampaignsAsync(string strUsername, string strPassword) {
            this.GetCampaignsAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void GetCampaignsAsync(string strUsername, string strPassword, object userState) {
            if ((this.GetCampaignsOperationCompleted == null)) {
                this.GetCampaignsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCampaignsOperationCompleted);
            }
            this.InvokeAsync("GetCampaigns", new object[] {
                        strUsername,
                        strPassword}, this.GetCampaignsOperationCompleted, userState);
        }
        
        private void OnGetCampaignsOperationCompleted(object arg) {
            if ((this.GetCampaignsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCampaignsCompleted(this, new GetCampaignsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetLists", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetLists(string strUsername, string strPassword, out List[] Lists) {
            object[] results = this.Invoke("GetLists", new object[] {
                        strUsername,
                        strPassword});
            Lists = ((List[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetListsAsync(string strUsername, string strPassword) {
            this.GetListsAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void GetListsAsync(string strUsername, string strPassword, object userState) {
            if ((this.GetListsOperationCompleted == null)) {
                this.GetListsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetListsOperationCompleted);
            }
            this.InvokeAsync("GetLists", new object[] {
                        strUsername,
                        strPassword}, this.GetListsOperationCompleted, userState);
        }
        
        private void OnGetListsOperationCompleted(object arg) {
            if ((this.GetListsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetListsCompleted(this, new GetListsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetListMSISDNS", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetListMSISDNS(string strUsername, string strPassword, int intListId, out int[] MSISDN) {
            object[] results = this.Invoke("GetListMSISDNS", new object[] {
                        strUsername,
                        strPassword,
                        intListId});
            MSISDN = ((int[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetListMSISDNSAsync(string strUsername, string strPassword, int intListId) {
            this.GetListMSISDNSAsync(strUsername, strPassword, intListId, null);
        }
        
        /// <remarks/>
        public void GetListMSISDNSAsync(string strUsername, string strPassword, int intListId, object userState) {
            if ((this.GetListMSISDNSOperationCompleted == null)) {
                this.GetListMSISDNSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetListMSISDNSOperationCompleted);
            }
            this.InvokeAsync("GetListMSISDNS", new object[] {
                        strUsername,
                        strPassword,
                        intListId}, this.GetListMSISDNSOperationCompleted, userState);
        }
        
        private void OnGetListMSISDNSOperationCompleted(object arg) {
            if ((this.GetListMSISDNSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetListMSISDNSCompleted(this, new GetListMSISDNSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetCampaignReplies", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetCampaignReplies(string strUsername, string strPassword, int intCampaignId, out Reply[] Replies) {
            object[] results = this.Invoke("GetCampaignReplies", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            Replies = ((Reply[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetCampaignRepliesAsync(string strUsername, string strPassword, int intCampaignId) {
            this.GetCampaignRepliesAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void GetCampaignRepliesAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.GetCampaignRepliesOperationCompleted == null)) {
                this.GetCampaignRepliesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCampaignRepliesOperationCompleted);
            }
            this.InvokeAsync("GetCampaignReplies", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.GetCampaignRepliesOperationCompleted, userState);
        }
        
        private void OnGetCampaignRepliesOperationCompleted(object arg) {
            if ((this.GetCampaignRepliesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCampaignRepliesCompleted(this, new GetCampaignRepliesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetCampaignUnreadReplies", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetCampaignUnreadReplies(string strUsername, string strPassword, int intCampaignId, out ReplyStr[] Replies) {
            object[] results = this.Invoke("GetCampaignUnreadReplies", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            Replies = ((ReplyStr[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetCampaignUnreadRepliesAsync(string strUsername, string strPassword, int intCampaignId) {
            this.GetCampaignUnreadRepliesAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void GetCampaignUnreadRepliesAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.GetCampaignUnreadRepliesOperationCompleted == null)) {
                this.GetCampaignUnreadRepliesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCampaignUnreadRepliesOperationCompleted);
            }
            this.InvokeAsync("GetCampaignUnreadReplies", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.GetCampaignUnreadRepliesOperationCompleted, userState);
        }
        
        private void OnGetCampaignUnreadRepliesOperationCompleted(object arg) {
            if ((this.GetCampaignUnreadRepliesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCampaignUnreadRepliesCompleted(this, new GetCampaignUnreadRepliesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetUsers", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetUsers(string strUsername, string strPassword, out User[] Users) {
            object[] results = this.Invoke("GetUsers", new object[] {
                        strUsername,
                        strPassword});
            Users = ((User[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetUsersAsync(string strUsername, string strPassword) {
            this.GetUsersAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void GetUsersAsync(string strUsername, string strPassword, object userState) {
            if ((this.GetUsersOperationCompleted == null)) {
                this.GetUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsersOperationCompleted);
            }
            this.InvokeAsync("GetUsers", new object[] {
                        strUsername,
                        strPassword}, this.GetUsersOperationCompleted, userState);
        }
        
        private void OnGetUsersOperationCompleted(object arg) {
            if ((this.GetUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsersCompleted(this, new GetUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/CreateList", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int CreateList(string strUsername, string strPassword, string strName, bool bolActive, out int intListId) {
            object[] results = this.Invoke("CreateList", new object[] {
                        strUsername,
                        strPassword,
                        strName,
                        bolActive});
            intListId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void CreateListAsync(string strUsername, string strPassword, string strName, bool bolActive) {
            this.CreateListAsync(strUsername, strPassword, strName, bolActive, null);
        }
        
        /// <remarks/>
        public void CreateListAsync(string strUsername, string strPassword, string strName, bool bolActive, object userState) {
            if ((this.CreateListOperationCompleted == null)) {
                this.CreateListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateListOperationCompleted);
            }
            this.InvokeAsync("CreateList", new object[] {
                        strUsername,
                        strPassword,
                        strName,
                        bolActive}, this.CreateListOperationCompleted, userState);
        }
        
        private void OnCreateListOperationCompleted(object arg) {
            if ((this.CreateListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateListCompleted(this, new CreateListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/RemoveListMSISDN", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int RemoveListMSISDN(string strUsername, string strPassword, int intListId, int intMSISDN) {
            object[] results = this.Invoke("RemoveListMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveListMSISDNAsync(string strUsername, string strPassword, int intListId, int intMSISDN) {
            this.RemoveListMSISDNAsync(strUsername, strPassword, intListId, intMSISDN, null);
        }
        
        /// <remarks/>
        public void RemoveListMSISDNAsync(string strUsername, string strPassword, int intListId, int intMSISDN, object userState) {
            if ((this.RemoveListMSISDNOperationCompleted == null)) {
                this.RemoveListMSISDNOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveListMSISDNOperationCompleted);
            }
            this.InvokeAsync("RemoveListMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN}, this.RemoveListMSISDNOperationCompleted, userState);
        }
        
        private void OnRemoveListMSISDNOperationCompleted(object arg) {
            if ((this.RemoveListMSISDNCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveListMSISDNCompleted(this, new RemoveListMSISDNCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/RemoveListAllMSISDN", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int RemoveListAllMSISDN(string strUsername, string strPassword, int intListId) {
            object[] results = this.Invoke("RemoveListAllMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveListAllMSISDNAsync(string strUsername, string strPassword, int intListId) {
            this.RemoveListAllMSISDNAsync(strUsername, strPassword, intListId, null);
        }
        
        /// <remarks/>
        public void RemoveListAllMSISDNAsync(string strUsername, string strPassword, int intListId, object userState) {
            if ((this.RemoveListAllMSISDNOperationCompleted == null)) {
                this.RemoveListAllMSISDNOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveListAllMSISDNOperationCompleted);
            }
            this.InvokeAsync("RemoveListAllMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId}, this.RemoveListAllMSISDNOperationCompleted, userState);
        }
        
        private void OnRemoveListAllMSISDNOperationCompleted(object arg) {
            if ((this.RemoveListAllMSISDNCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveListAllMSISDNCompleted(this, new RemoveListAllMSISDNCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendCampaign(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, int[] intMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, out int intCampaignId) {
            object[] results = this.Invoke("SendCampaign", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        intMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll});
            intCampaignId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendCampaignAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, int[] intMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll) {
            this.SendCampaignAsync(strUsername, strPassword, bolHasList, strName, strCode, intListId, intMSISDN, bolNow, strScheduleDate, strScheduleTime, strMessage, bolReply, strEndScheduleDate, strEndScheduleTime, bolConfirmation, strConfirmationMessage, bolPays, bolOverCharged, bolAcceptsAll, null);
        }
        
        /// <remarks/>
        public void SendCampaignAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, int[] intMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, object userState) {
            if ((this.SendCampaignOperationCompleted == null)) {
                this.SendCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCampaignOperationCompleted);
            }
            this.InvokeAsync("SendCampaign", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        intMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll}, this.SendCampaignOperationCompleted, userState);
        }
        
        private void OnSendCampaignOperationCompleted(object arg) {
            if ((this.SendCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCampaignCompleted(this, new SendCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SetUserData", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SetUserData(string strUsername, string strPassword, string strUser, bool bolSetState, bool bolActive, bool bolSetPassword, string strNewPassword) {
            object[] results = this.Invoke("SetUserData", new object[] {
                        strUsername,
                        strPassword,
                        strUser,
                        bolSetState,
                        bolActive,
                        bolSetPassword,
                        strNewPassword});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void SetUserDataAsync(string strUsername, string strPassword, string strUser, bool bolSetState, bool bolActive, bool bolSetPassword, string strNewPassword) {
            this.SetUserDataAsync(strUsername, strPassword, strUser, bolSetState, bolActive, bolSetPassword, strNewPassword, null);
        }
        
        /// <remarks/>
        public void SetUserDataAsync(string strUsername, string strPassword, string strUser, bool bolSetState, bool bolActive, bool bolSetPassword, string strNewPassword, object userState) {
            if ((this.SetUserDataOperationCompleted == null)) {
                this.SetUserDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetUserDataOperationCompleted);
            }
            this.InvokeAsync("SetUserData", new object[] {
                        strUsername,
                        strPassword,
                        strUser,
                        bolSetState,
                        bolActive,
                        bolSetPassword,
                        strNewPassword}, this.SetUserDataOperationCompleted, userState);
        }
        
        private void OnSetUserDataOperationCompleted(object arg) {
            if ((this.SetUserDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetUserDataCompleted(this, new SetUserDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/UpdateListMember", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int UpdateListMember(string strUsername, string strPassword, int intListId, string strMSISDN, string strName, string strSendVariable) {
            object[] results = this.Invoke("UpdateListMember", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN,
                        strName,
                        strSendVariable});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void UpdateListMemberAsync(string strUsername, string strPassword, int intListId, string strMSISDN, string strName, string strSendVariable) {
            this.UpdateListMemberAsync(strUsername, strPassword, intListId, strMSISDN, strName, strSendVariable, null);
        }
        
        /// <remarks/>
        public void UpdateListMemberAsync(string strUsername, string strPassword, int intListId, string strMSISDN, string strName, string strSendVariable, object userState) {
            if ((this.UpdateListMemberOperationCompleted == null)) {
                this.UpdateListMemberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateListMemberOperationCompleted);
            }
            this.InvokeAsync("UpdateListMember", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN,
                        strName,
                        strSendVariable}, this.UpdateListMemberOperationCompleted, userState);
        }
        
        private void OnUpdateListMemberOperationCompleted(object arg) {
            if ((this.UpdateListMemberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateListMemberCompleted(this, new UpdateListMemberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/UpdateListMSISDN", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int UpdateListMSISDN(string strUsername, string strPassword, int intListId, int intMSISDN, int intNewMSISDN) {
            object[] results = this.Invoke("UpdateListMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN,
                        intNewMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateListMSISDNAsync(string strUsername, string strPassword, int intListId, int intMSISDN, int intNewMSISDN) {
            this.UpdateListMSISDNAsync(strUsername, strPassword, intListId, intMSISDN, intNewMSISDN, null);
        }
        
        /// <remarks/>
        public void UpdateListMSISDNAsync(string strUsername, string strPassword, int intListId, int intMSISDN, int intNewMSISDN, object userState) {
            if ((this.UpdateListMSISDNOperationCompleted == null)) {
                this.UpdateListMSISDNOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateListMSISDNOperationCompleted);
            }
            this.InvokeAsync("UpdateListMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        intMSISDN,
                        intNewMSISDN}, this.UpdateListMSISDNOperationCompleted, userState);
        }
        
        private void OnUpdateListMSISDNOperationCompleted(object arg) {
            if ((this.UpdateListMSISDNCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateListMSISDNCompleted(this, new UpdateListMSISDNCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/UpdateUserData", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int UpdateUserData(string strUsername, string strPassword, bool bolChangePassword, string strNewPassword, bool bolChangeMSISDN, int intNewMSISDN) {
            object[] results = this.Invoke("UpdateUserData", new object[] {
                        strUsername,
                        strPassword,
                        bolChangePassword,
                        strNewPassword,
                        bolChangeMSISDN,
                        intNewMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateUserDataAsync(string strUsername, string strPassword, bool bolChangePassword, string strNewPassword, bool bolChangeMSISDN, int intNewMSISDN) {
            this.UpdateUserDataAsync(strUsername, strPassword, bolChangePassword, strNewPassword, bolChangeMSISDN, intNewMSISDN, null);
        }
        
        /// <remarks/>
        public void UpdateUserDataAsync(string strUsername, string strPassword, bool bolChangePassword, string strNewPassword, bool bolChangeMSISDN, int intNewMSISDN, object userState) {
            if ((this.UpdateUserDataOperationCompleted == null)) {
                this.UpdateUserDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUserDataOperationCompleted);
            }
            this.InvokeAsync("UpdateUserData", new object[] {
                        strUsername,
                        strPassword,
                        bolChangePassword,
                        strNewPassword,
                        bolChangeMSISDN,
                        intNewMSISDN}, this.UpdateUserDataOperationCompleted, userState);
        }
        
        private void OnUpdateUserDataOperationCompleted(object arg) {
            if ((this.UpdateUserDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateUserDataCompleted(this, new UpdateUserDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/CalculateNextRun", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int CalculateNextRun(string strUsername, string strPassword, out int intTimeLeft) {
            object[] results = this.Invoke("CalculateNextRun", new object[] {
                        strUsername,
                        strPassword});
            intTimeLeft = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void CalculateNextRunAsync(string strUsername, string strPassword) {
            this.CalculateNextRunAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void CalculateNextRunAsync(string strUsername, string strPassword, object userState) {
            if ((this.CalculateNextRunOperationCompleted == null)) {
                this.CalculateNextRunOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCalculateNextRunOperationCompleted);
            }
            this.InvokeAsync("CalculateNextRun", new object[] {
                        strUsername,
                        strPassword}, this.CalculateNextRunOperationCompleted, userState);
        }
        
        private void OnCalculateNextRunOperationCompleted(object arg) {
            if ((this.CalculateNextRunCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CalculateNextRunCompleted(this, new CalculateNextRunCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetLogMessages", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetLogMessages(string strUsername, string strPassword, out LogMessage[] LogMessages) {
            object[] results = this.Invoke("GetLogMessages", new object[] {
                        strUsername,
                        strPassword});
            LogMessages = ((LogMessage[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetLogMessagesAsync(string strUsername, string strPassword) {
            this.GetLogMessagesAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void GetLogMessagesAsync(string strUsername, string strPassword, object userState) {
            if ((this.GetLogMessagesOperationCompleted == null)) {
                this.GetLogMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLogMessagesOperationCompleted);
            }
            this.InvokeAsync("GetLogMessages", new object[] {
                        strUsername,
                        strPassword}, this.GetLogMessagesOperationCompleted, userState);
        }
        
        private void OnGetLogMessagesOperationCompleted(object arg) {
            if ((this.GetLogMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLogMessagesCompleted(this, new GetLogMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendSMS", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendSMS(string strUsername, string strPassword, string MsisdnList, string strMessage) {
            object[] results = this.Invoke("SendSMS", new object[] {
                        strUsername,
                        strPassword,
                        MsisdnList,
                        strMessage});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void SendSMSAsync(string strUsername, string strPassword, string MsisdnList, string strMessage) {
            this.SendSMSAsync(strUsername, strPassword, MsisdnList, strMessage, null);
        }
        
        /// <remarks/>
        public void SendSMSAsync(string strUsername, string strPassword, string MsisdnList, string strMessage, object userState) {
            if ((this.SendSMSOperationCompleted == null)) {
                this.SendSMSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendSMSOperationCompleted);
            }
            this.InvokeAsync("SendSMS", new object[] {
                        strUsername,
                        strPassword,
                        MsisdnList,
                        strMessage}, this.SendSMSOperationCompleted, userState);
        }
        
        private void OnSendSMSOperationCompleted(object arg) {
            if ((this.SendSMSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendSMSCompleted(this, new SendSMSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendCampaignSelId", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendCampaignSelId(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, out int intCampaignId) {
            object[] results = this.Invoke("SendCampaignSelId", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender});
            intCampaignId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendCampaignSelIdAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender) {
            this.SendCampaignSelIdAsync(strUsername, strPassword, bolHasList, strName, strCode, intListId, stringMSISDN, bolNow, strScheduleDate, strScheduleTime, strMessage, bolReply, strEndScheduleDate, strEndScheduleTime, bolConfirmation, strConfirmationMessage, bolPays, bolOverCharged, bolAcceptsAll, strIdentifier, bolInSender, null);
        }
        
        /// <remarks/>
        public void SendCampaignSelIdAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, object userState) {
            if ((this.SendCampaignSelIdOperationCompleted == null)) {
                this.SendCampaignSelIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCampaignSelIdOperationCompleted);
            }
            this.InvokeAsync("SendCampaignSelId", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender}, this.SendCampaignSelIdOperationCompleted, userState);
        }
        
        private void OnSendCampaignSelIdOperationCompleted(object arg) {
            if ((this.SendCampaignSelIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCampaignSelIdCompleted(this, new SendCampaignSelIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendSMSSelId", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendSMSSelId(string strUsername, string strPassword, string MsisdnList, string strMessage, string strIdentifier, bool bolInSender) {
            object[] results = this.Invoke("SendSMSSelId", new object[] {
                        strUsername,
                        strPassword,
                        MsisdnList,
                        strMessage,
                        strIdentifier,
                        bolInSender});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void SendSMSSelIdAsync(string strUsername, string strPassword, string MsisdnList, string strMessage, string strIdentifier, bool bolInSender) {
            this.SendSMSSelIdAsync(strUsername, strPassword, MsisdnList, strMessage, strIdentifier, bolInSender, null);
        }
        
        /// <remarks/>
        public void SendSMSSelIdAsync(string strUsername, string strPassword, string MsisdnList, string strMessage, string strIdentifier, bool bolInSender, object userState) {
            if ((this.SendSMSSelIdOperationCompleted == null)) {
                this.SendSMSSelIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendSMSSelIdOperationCompleted);
            }
            this.InvokeAsync("SendSMSSelId", new object[] {
                        strUsername,
                        strPassword,
                        MsisdnList,
                        strMessage,
                        strIdentifier,
                        bolInSender}, this.SendSMSSelIdOperationCompleted, userState);
        }
        
        private void OnSendSMSSelIdOperationCompleted(object arg) {
            if ((this.SendSMSSelIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendSMSSelIdCompleted(this, new SendSMSSelIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetIdentifiers", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetIdentifiers(string strUsername, string strPassword, out string[] Identifier) {
            object[] results = this.Invoke("GetIdentifiers", new object[] {
                        strUsername,
                        strPassword});
            Identifier = ((string[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetIdentifiersAsync(string strUsername, string strPassword) {
            this.GetIdentifiersAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void GetIdentifiersAsync(string strUsername, string strPassword, object userState) {
            if ((this.GetIdentifiersOperationCompleted == null)) {
                this.GetIdentifiersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIdentifiersOperationCompleted);
            }
            this.InvokeAsync("GetIdentifiers", new object[] {
                        strUsername,
                        strPassword}, this.GetIdentifiersOperationCompleted, userState);
        }
        
        private void OnGetIdentifiersOperationCompleted(object arg) {
            if ((this.GetIdentifiersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIdentifiersCompleted(this, new GetIdentifiersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AddListAllMSISDN", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AddListAllMSISDN(string strUsername, string strPassword, int intListId, string[] strMSISDN) {
            object[] results = this.Invoke("AddListAllMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AddListAllMSISDNAsync(string strUsername, string strPassword, int intListId, string[] strMSISDN) {
            this.AddListAllMSISDNAsync(strUsername, strPassword, intListId, strMSISDN, null);
        }
        
        /// <remarks/>
        public void AddListAllMSISDNAsync(string strUsername, string strPassword, int intListId, string[] strMSISDN, object userState) {
            if ((this.AddListAllMSISDNOperationCompleted == null)) {
                this.AddListAllMSISDNOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddListAllMSISDNOperationCompleted);
            }
            this.InvokeAsync("AddListAllMSISDN", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN}, this.AddListAllMSISDNOperationCompleted, userState);
        }
        
        private void OnAddListAllMSISDNOperationCompleted(object arg) {
            if ((this.AddListAllMSISDNCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddListAllMSISDNCompleted(this, new AddListAllMSISDNCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetListMSISDNSFrgn", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetListMSISDNSFrgn(string strUsername, string strPassword, int intListId, out string[] MSISDN) {
            object[] results = this.Invoke("GetListMSISDNSFrgn", new object[] {
                        strUsername,
                        strPassword,
                        intListId});
            MSISDN = ((string[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetListMSISDNSFrgnAsync(string strUsername, string strPassword, int intListId) {
            this.GetListMSISDNSFrgnAsync(strUsername, strPassword, intListId, null);
        }
        
        /// <remarks/>
        public void GetListMSISDNSFrgnAsync(string strUsername, string strPassword, int intListId, object userState) {
            if ((this.GetListMSISDNSFrgnOperationCompleted == null)) {
                this.GetListMSISDNSFrgnOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetListMSISDNSFrgnOperationCompleted);
            }
            this.InvokeAsync("GetListMSISDNSFrgn", new object[] {
                        strUsername,
                        strPassword,
                        intListId}, this.GetListMSISDNSFrgnOperationCompleted, userState);
        }
        
        private void OnGetListMSISDNSFrgnOperationCompleted(object arg) {
            if ((this.GetListMSISDNSFrgnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetListMSISDNSFrgnCompleted(this, new GetListMSISDNSFrgnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/RemoveListMSISDNFrgn", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int RemoveListMSISDNFrgn(string strUsername, string strPassword, int intListId, string strMSISDN) {
            object[] results = this.Invoke("RemoveListMSISDNFrgn", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveListMSISDNFrgnAsync(string strUsername, string strPassword, int intListId, string strMSISDN) {
            this.RemoveListMSISDNFrgnAsync(strUsername, strPassword, intListId, strMSISDN, null);
        }
        
        /// <remarks/>
        public void RemoveListMSISDNFrgnAsync(string strUsername, string strPassword, int intListId, string strMSISDN, object userState) {
            if ((this.RemoveListMSISDNFrgnOperationCompleted == null)) {
                this.RemoveListMSISDNFrgnOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveListMSISDNFrgnOperationCompleted);
            }
            this.InvokeAsync("RemoveListMSISDNFrgn", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN}, this.RemoveListMSISDNFrgnOperationCompleted, userState);
        }
        
        private void OnRemoveListMSISDNFrgnOperationCompleted(object arg) {
            if ((this.RemoveListMSISDNFrgnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveListMSISDNFrgnCompleted(this, new RemoveListMSISDNFrgnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/UpdateListMSISDNFrgn", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int UpdateListMSISDNFrgn(string strUsername, string strPassword, int intListId, string strMSISDN, string strNewMSISDN) {
            object[] results = this.Invoke("UpdateListMSISDNFrgn", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN,
                        strNewMSISDN});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateListMSISDNFrgnAsync(string strUsername, string strPassword, int intListId, string strMSISDN, string strNewMSISDN) {
            this.UpdateListMSISDNFrgnAsync(strUsername, strPassword, intListId, strMSISDN, strNewMSISDN, null);
        }
        
        /// <remarks/>
        public void UpdateListMSISDNFrgnAsync(string strUsername, string strPassword, int intListId, string strMSISDN, string strNewMSISDN, object userState) {
            if ((this.UpdateListMSISDNFrgnOperationCompleted == null)) {
                this.UpdateListMSISDNFrgnOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateListMSISDNFrgnOperationCompleted);
            }
            this.InvokeAsync("UpdateListMSISDNFrgn", new object[] {
                        strUsername,
                        strPassword,
                        intListId,
                        strMSISDN,
                        strNewMSISDN}, this.UpdateListMSISDNFrgnOperationCompleted, userState);
        }
        
        private void OnUpdateListMSISDNFrgnOperationCompleted(object arg) {
            if ((this.UpdateListMSISDNFrgnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateListMSISDNFrgnCompleted(this, new UpdateListMSISDNFrgnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumCreateCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumCreateCampaign(string strUsername, string strPassword, string strName, bool bolConfirmation, string strConfirmationMessage, int intListId, bool bolRestrictToList, out int intCampaignId) {
            object[] results = this.Invoke("AdAeternumCreateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        strName,
                        bolConfirmation,
                        strConfirmationMessage,
                        intListId,
                        bolRestrictToList});
            intCampaignId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AdAeternumCreateCampaignAsync(string strUsername, string strPassword, string strName, bool bolConfirmation, string strConfirmationMessage, int intListId, bool bolRestrictToList) {
            this.AdAeternumCreateCampaignAsync(strUsername, strPassword, strName, bolConfirmation, strConfirmationMessage, intListId, bolRestrictToList, null);
        }
        
        /// <remarks/>
        public void AdAeternumCreateCampaignAsync(string strUsername, string strPassword, string strName, bool bolConfirmation, string strConfirmationMessage, int intListId, bool bolRestrictToList, object userState) {
            if ((this.AdAeternumCreateCampaignOperationCompleted == null)) {
                this.AdAeternumCreateCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumCreateCampaignOperationCompleted);
            }
            this.InvokeAsync("AdAeternumCreateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        strName,
                        bolConfirmation,
                        strConfirmationMessage,
                        intListId,
                        bolRestrictToList}, this.AdAeternumCreateCampaignOperationCompleted, userState);
        }
        
        private void OnAdAeternumCreateCampaignOperationCompleted(object arg) {
            if ((this.AdAeternumCreateCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumCreateCampaignCompleted(this, new AdAeternumCreateCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumUpdateCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumUpdateCampaign(string strUsername, string strPassword, int intCampaignId, bool bolConfirmation, string strConfirmationMessage) {
            object[] results = this.Invoke("AdAeternumUpdateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        bolConfirmation,
                        strConfirmationMessage});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AdAeternumUpdateCampaignAsync(string strUsername, string strPassword, int intCampaignId, bool bolConfirmation, string strConfirmationMessage) {
            this.AdAeternumUpdateCampaignAsync(strUsername, strPassword, intCampaignId, bolConfirmation, strConfirmationMessage, null);
        }
        
        /// <remarks/>
        public void AdAeternumUpdateCampaignAsync(string strUsername, string strPassword, int intCampaignId, bool bolConfirmation, string strConfirmationMessage, object userState) {
            if ((this.AdAeternumUpdateCampaignOperationCompleted == null)) {
                this.AdAeternumUpdateCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumUpdateCampaignOperationCompleted);
            }
            this.InvokeAsync("AdAeternumUpdateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        bolConfirmation,
                        strConfirmationMessage}, this.AdAeternumUpdateCampaignOperationCompleted, userState);
        }
        
        private void OnAdAeternumUpdateCampaignOperationCompleted(object arg) {
            if ((this.AdAeternumUpdateCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumUpdateCampaignCompleted(this, new AdAeternumUpdateCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumActivateCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumActivateCampaign(string strUsername, string strPassword, int intCampaignId, string strType) {
            object[] results = this.Invoke("AdAeternumActivateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strType});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void AdAeternumActivateCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strType) {
            this.AdAeternumActivateCampaignAsync(strUsername, strPassword, intCampaignId, strType, null);
        }
        
        /// <remarks/>
        public void AdAeternumActivateCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strType, object userState) {
            if ((this.AdAeternumActivateCampaignOperationCompleted == null)) {
                this.AdAeternumActivateCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumActivateCampaignOperationCompleted);
            }
            this.InvokeAsync("AdAeternumActivateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strType}, this.AdAeternumActivateCampaignOperationCompleted, userState);
        }
        
        private void OnAdAeternumActivateCampaignOperationCompleted(object arg) {
            if ((this.AdAeternumActivateCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumActivateCampaignCompleted(this, new AdAeternumActivateCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumDeactivateCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumDeactivateCampaign(string strUsername, string strPassword, int intCampaignId, string strType) {
            object[] results = this.Invoke("AdAeternumDeactivateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strType});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void AdAeternumDeactivateCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strType) {
            this.AdAeternumDeactivateCampaignAsync(strUsername, strPassword, intCampaignId, strType, null);
        }
        
        /// <remarks/>
        public void AdAeternumDeactivateCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strType, object userState) {
            if ((this.AdAeternumDeactivateCampaignOperationCompleted == null)) {
                this.AdAeternumDeactivateCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumDeactivateCampaignOperationCompleted);
            }
            this.InvokeAsync("AdAeternumDeactivateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strType}, this.AdAeternumDeactivateCampaignOperationCompleted, userState);
        }
        
        private void OnAdAeternumDeactivateCampaignOperationCompleted(object arg) {
            if ((this.AdAeternumDeactivateCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumDeactivateCampaignCompleted(this, new AdAeternumDeactivateCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumAddCodeToCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumAddCodeToCampaign(string strUsername, string strPassword, int intCampaignId, string strCode) {
            object[] results = this.Invoke("AdAeternumAddCodeToCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strCode});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void AdAeternumAddCodeToCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strCode) {
            this.AdAeternumAddCodeToCampaignAsync(strUsername, strPassword, intCampaignId, strCode, null);
        }
        
        /// <remarks/>
        public void AdAeternumAddCodeToCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strCode, object userState) {
            if ((this.AdAeternumAddCodeToCampaignOperationCompleted == null)) {
                this.AdAeternumAddCodeToCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumAddCodeToCampaignOperationCompleted);
            }
            this.InvokeAsync("AdAeternumAddCodeToCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strCode}, this.AdAeternumAddCodeToCampaignOperationCompleted, userState);
        }
        
        private void OnAdAeternumAddCodeToCampaignOperationCompleted(object arg) {
            if ((this.AdAeternumAddCodeToCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumAddCodeToCampaignCompleted(this, new AdAeternumAddCodeToCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumRemoveCodeOfCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumRemoveCodeOfCampaign(string strUsername, string strPassword, int intCampaignId, string strCode) {
            object[] results = this.Invoke("AdAeternumRemoveCodeOfCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strCode});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AdAeternumRemoveCodeOfCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strCode) {
            this.AdAeternumRemoveCodeOfCampaignAsync(strUsername, strPassword, intCampaignId, strCode, null);
        }
        
        /// <remarks/>
        public void AdAeternumRemoveCodeOfCampaignAsync(string strUsername, string strPassword, int intCampaignId, string strCode, object userState) {
            if ((this.AdAeternumRemoveCodeOfCampaignOperationCompleted == null)) {
                this.AdAeternumRemoveCodeOfCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumRemoveCodeOfCampaignOperationCompleted);
            }
            this.InvokeAsync("AdAeternumRemoveCodeOfCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId,
                        strCode}, this.AdAeternumRemoveCodeOfCampaignOperationCompleted, userState);
        }
        
        private void OnAdAeternumRemoveCodeOfCampaignOperationCompleted(object arg) {
            if ((this.AdAeternumRemoveCodeOfCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumRemoveCodeOfCampaignCompleted(this, new AdAeternumRemoveCodeOfCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumGetCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumGetCampaign(string strUsername, string strPassword, int intCampaignId, out string strName, out int intListId, out string strListName, out int intListSize, out bool bolActive, out bool bolConfirmation, out string strConfirmationMessage, out string strType, out int intMessagesNumber, out string[] strCodeList) {
            object[] results = this.Invoke("AdAeternumGetCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            strName = ((string)(results[1]));
            intListId = ((int)(results[2]));
            strListName = ((string)(results[3]));
            intListSize = ((int)(results[4]));
            bolActive = ((bool)(results[5]));
            bolConfirmation = ((bool)(results[6]));
            strConfirmationMessage = ((string)(results[7]));
            strType = ((string)(results[8]));
            intMessagesNumber = ((int)(results[9]));
            strCodeList = ((string[])(results[10]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AdAeternumGetCampaignAsync(string strUsername, string strPassword, int intCampaignId) {
            this.AdAeternumGetCampaignAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void AdAeternumGetCampaignAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.AdAeternumGetCampaignOperationCompleted == null)) {
                this.AdAeternumGetCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumGetCampaignOperationCompleted);
            }
            this.InvokeAsync("AdAeternumGetCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.AdAeternumGetCampaignOperationCompleted, userState);
        }
        
        private void OnAdAeternumGetCampaignOperationCompleted(object arg) {
            if ((this.AdAeternumGetCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumGetCampaignCompleted(this, new AdAeternumGetCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/AdAeternumGetCampaigns", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int AdAeternumGetCampaigns(string strUsername, string strPassword, out Campaign[] Campaigns) {
            object[] results = this.Invoke("AdAeternumGetCampaigns", new object[] {
                        strUsername,
                        strPassword});
            Campaigns = ((Campaign[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void AdAeternumGetCampaignsAsync(string strUsername, string strPassword) {
            this.AdAeternumGetCampaignsAsync(strUsername, strPassword, null);
        }
        
        /// <remarks/>
        public void AdAeternumGetCampaignsAsync(string strUsername, string strPassword, object userState) {
            if ((this.AdAeternumGetCampaignsOperationCompleted == null)) {
                this.AdAeternumGetCampaignsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAdAeternumGetCampaignsOperationCompleted);
            }
            this.InvokeAsync("AdAeternumGetCampaigns", new object[] {
                        strUsername,
                        strPassword}, this.AdAeternumGetCampaignsOperationCompleted, userState);
        }
        
        private void OnAdAeternumGetCampaignsOperationCompleted(object arg) {
            if ((this.AdAeternumGetCampaignsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AdAeternumGetCampaignsCompleted(this, new AdAeternumGetCampaignsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendCampaignDelivery", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendCampaignDelivery(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, out int intCampaignId) {
            object[] results = this.Invoke("SendCampaignDelivery", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered});
            intCampaignId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendCampaignDeliveryAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered) {
            this.SendCampaignDeliveryAsync(strUsername, strPassword, bolHasList, strName, strCode, intListId, stringMSISDN, bolNow, strScheduleDate, strScheduleTime, strMessage, bolReply, strEndScheduleDate, strEndScheduleTime, bolConfirmation, strConfirmationMessage, bolPays, bolOverCharged, bolAcceptsAll, strIdentifier, bolInSender, bolReportDelivered, bolReportNotDelivered, null);
        }
        
        /// <remarks/>
        public void SendCampaignDeliveryAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, object userState) {
            if ((this.SendCampaignDeliveryOperationCompleted == null)) {
                this.SendCampaignDeliveryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCampaignDeliveryOperationCompleted);
            }
            this.InvokeAsync("SendCampaignDelivery", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered}, this.SendCampaignDeliveryOperationCompleted, userState);
        }
        
        private void OnSendCampaignDeliveryOperationCompleted(object arg) {
            if ((this.SendCampaignDeliveryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCampaignDeliveryCompleted(this, new SendCampaignDeliveryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/GetDeliveryReports", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int GetDeliveryReports(string strUsername, string strPassword, int intCampaignId, out DeliveryReport[] DeliveryReports) {
            object[] results = this.Invoke("GetDeliveryReports", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            DeliveryReports = ((DeliveryReport[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetDeliveryReportsAsync(string strUsername, string strPassword, int intCampaignId) {
            this.GetDeliveryReportsAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void GetDeliveryReportsAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.GetDeliveryReportsOperationCompleted == null)) {
                this.GetDeliveryReportsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDeliveryReportsOperationCompleted);
            }
            this.InvokeAsync("GetDeliveryReports", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.GetDeliveryReportsOperationCompleted, userState);
        }
        
        private void OnGetDeliveryReportsOperationCompleted(object arg) {
            if ((this.GetDeliveryReportsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDeliveryReportsCompleted(this, new GetDeliveryReportsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendWapPush", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendWapPush(string strUsername, string strPassword, string MsisdnList, string strMessage, string strIdentifier, bool bolInSender, string strWapPushUrl) {
            object[] results = this.Invoke("SendWapPush", new object[] {
                        strUsername,
                        strPassword,
                        MsisdnList,
                        strMessage,
                        strIdentifier,
                        bolInSender,
                        strWapPushUrl});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void SendWapPushAsync(string strUsername, string strPassword, string MsisdnList, string strMessage, string strIdentifier, bool bolInSender, string strWapPushUrl) {
            this.SendWapPushAsync(strUsername, strPassword, MsisdnList, strMessage, strIdentifier, bolInSender, strWapPushUrl, null);
        }
        
        /// <remarks/>
        public void SendWapPushAsync(string strUsername, string strPassword, string MsisdnList, string strMessage, string strIdentifier, bool bolInSender, string strWapPushUrl, object userState) {
            if ((this.SendWapPushOperationCompleted == null)) {
                this.SendWapPushOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendWapPushOperationCompleted);
            }
            this.InvokeAsync("SendWapPush", new object[] {
                        strUsername,
                        strPassword,
                        MsisdnList,
                        strMessage,
                        strIdentifier,
                        bolInSender,
                        strWapPushUrl}, this.SendWapPushOperationCompleted, userState);
        }
        
        private void OnSendWapPushOperationCompleted(object arg) {
            if ((this.SendWapPushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendWapPushCompleted(this, new SendWapPushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendCampaignAutoReply", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendCampaignAutoReply(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, bool bolReplyAutoText, out int intCampaignId) {
            object[] results = this.Invoke("SendCampaignAutoReply", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered,
                        bolReplyAutoText});
            intCampaignId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendCampaignAutoReplyAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, bool bolReplyAutoText) {
            this.SendCampaignAutoReplyAsync(strUsername, strPassword, bolHasList, strName, strCode, intListId, stringMSISDN, bolNow, strScheduleDate, strScheduleTime, strMessage, bolReply, strEndScheduleDate, strEndScheduleTime, bolConfirmation, strConfirmationMessage, bolPays, bolOverCharged, bolAcceptsAll, strIdentifier, bolInSender, bolReportDelivered, bolReportNotDelivered, bolReplyAutoText, null);
        }
        
        /// <remarks/>
        public void SendCampaignAutoReplyAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, bool bolReplyAutoText, object userState) {
            if ((this.SendCampaignAutoReplyOperationCompleted == null)) {
                this.SendCampaignAutoReplyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCampaignAutoReplyOperationCompleted);
            }
            this.InvokeAsync("SendCampaignAutoReply", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered,
                        bolReplyAutoText}, this.SendCampaignAutoReplyOperationCompleted, userState);
        }
        
        private void OnSendCampaignAutoReplyOperationCompleted(object arg) {
            if ((this.SendCampaignAutoReplyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCampaignAutoReplyCompleted(this, new SendCampaignAutoReplyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendCampaignAutoDedicatedReply", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendCampaignAutoDedicatedReply(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, bool bolReplyAutoText, bool bolDedicatedReply, out int intCampaignId) {
            object[] results = this.Invoke("SendCampaignAutoDedicatedReply", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered,
                        bolReplyAutoText,
                        bolDedicatedReply});
            intCampaignId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendCampaignAutoDedicatedReplyAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, bool bolReplyAutoText, bool bolDedicatedReply) {
            this.SendCampaignAutoDedicatedReplyAsync(strUsername, strPassword, bolHasList, strName, strCode, intListId, stringMSISDN, bolNow, strScheduleDate, strScheduleTime, strMessage, bolReply, strEndScheduleDate, strEndScheduleTime, bolConfirmation, strConfirmationMessage, bolPays, bolOverCharged, bolAcceptsAll, strIdentifier, bolInSender, bolReportDelivered, bolReportNotDelivered, bolReplyAutoText, bolDedicatedReply, null);
        }
        
        /// <remarks/>
        public void SendCampaignAutoDedicatedReplyAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, bool bolReply, string strEndScheduleDate, string strEndScheduleTime, bool bolConfirmation, string strConfirmationMessage, bool bolPays, bool bolOverCharged, bool bolAcceptsAll, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, bool bolReplyAutoText, bool bolDedicatedReply, object userState) {
            if ((this.SendCampaignAutoDedicatedReplyOperationCompleted == null)) {
                this.SendCampaignAutoDedicatedReplyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCampaignAutoDedicatedReplyOperationCompleted);
            }
            this.InvokeAsync("SendCampaignAutoDedicatedReply", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        bolReply,
                        strEndScheduleDate,
                        strEndScheduleTime,
                        bolConfirmation,
                        strConfirmationMessage,
                        bolPays,
                        bolOverCharged,
                        bolAcceptsAll,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered,
                        bolReplyAutoText,
                        bolDedicatedReply}, this.SendCampaignAutoDedicatedReplyOperationCompleted, userState);
        }
        
        private void OnSendCampaignAutoDedicatedReplyOperationCompleted(object arg) {
            if ((this.SendCampaignAutoDedicatedReplyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCampaignAutoDedicatedReplyCompleted(this, new SendCampaignAutoDedicatedReplyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/SendCampaignWapPush", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int SendCampaignWapPush(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, string strWapPushUrl, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, out int intCampaignId) {
            object[] results = this.Invoke("SendCampaignWapPush", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        strWapPushUrl,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered});
            intCampaignId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void SendCampaignWapPushAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, string strWapPushUrl, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered) {
            this.SendCampaignWapPushAsync(strUsername, strPassword, bolHasList, strName, strCode, intListId, stringMSISDN, bolNow, strScheduleDate, strScheduleTime, strMessage, strWapPushUrl, strIdentifier, bolInSender, bolReportDelivered, bolReportNotDelivered, null);
        }
        
        /// <remarks/>
        public void SendCampaignWapPushAsync(string strUsername, string strPassword, bool bolHasList, string strName, string strCode, int intListId, string[] stringMSISDN, bool bolNow, string strScheduleDate, string strScheduleTime, string strMessage, string strWapPushUrl, string strIdentifier, bool bolInSender, bool bolReportDelivered, bool bolReportNotDelivered, object userState) {
            if ((this.SendCampaignWapPushOperationCompleted == null)) {
                this.SendCampaignWapPushOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCampaignWapPushOperationCompleted);
            }
            this.InvokeAsync("SendCampaignWapPush", new object[] {
                        strUsername,
                        strPassword,
                        bolHasList,
                        strName,
                        strCode,
                        intListId,
                        stringMSISDN,
                        bolNow,
                        strScheduleDate,
                        strScheduleTime,
                        strMessage,
                        strWapPushUrl,
                        strIdentifier,
                        bolInSender,
                        bolReportDelivered,
                        bolReportNotDelivered}, this.SendCampaignWapPushOperationCompleted, userState);
        }
        
        private void OnSendCampaignWapPushOperationCompleted(object arg) {
            if ((this.SendCampaignWapPushCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCampaignWapPushCompleted(this, new SendCampaignWapPushCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://smspro.optimus.pt/smspro/TerminateCampaign", RequestNamespace="http://smspro.optimus.pt/smspro/", ResponseNamespace="http://smspro.optimus.pt/smspro/")]
        public int TerminateCampaign(string strUsername, string strPassword, int intCampaignId) {
            object[] results = this.Invoke("TerminateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void TerminateCampaignAsync(string strUsername, string strPassword, int intCampaignId) {
            this.TerminateCampaignAsync(strUsername, strPassword, intCampaignId, null);
        }
        
        /// <remarks/>
        public void TerminateCampaignAsync(string strUsername, string strPassword, int intCampaignId, object userState) {
            if ((this.TerminateCampaignOperationCompleted == null)) {
                this.TerminateCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTerminateCampaignOperationCompleted);
            }
            this.InvokeAsync("TerminateCampaign", new object[] {
                        strUsername,
                        strPassword,
                        intCampaignId}, this.TerminateCampaignOperationCompleted, userState);
        }
        
        private void OnTerminateCampaignOperationCompleted(object arg) {
            if ((this.TerminateCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TerminateCampaignCompleted(this, new TerminateCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
