using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


namespace QuabeLor.Core.NOS.smspro
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumActivateCampaignCompletedEventHandler(object sender, AdAeternumActivateCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumAddCodeToCampaignCompletedEventHandler(object sender, AdAeternumAddCodeToCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumCreateCampaignCompletedEventHandler(object sender, AdAeternumCreateCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumDeactivateCampaignCompletedEventHandler(object sender, AdAeternumDeactivateCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumGetCampaignCompletedEventHandler(object sender, AdAeternumGetCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumGetCampaignsCompletedEventHandler(object sender, AdAeternumGetCampaignsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumRemoveCodeOfCampaignCompletedEventHandler(object sender, AdAeternumRemoveCodeOfCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AdAeternumUpdateCampaignCompletedEventHandler(object sender, AdAeternumUpdateCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AddListAllMSISDNCompletedEventHandler(object sender, AddListAllMSISDNCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AddListMSISDNCompletedEventHandler(object sender, AddListMSISDNCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void AddListMemberCompletedEventHandler(object sender, AddListMemberCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CalculateNextRunCompletedEventHandler(object sender, CalculateNextRunCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CancelCampaignCompletedEventHandler(object sender, CancelCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CreateListCompletedEventHandler(object sender, CreateListCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CreateUserCompletedEventHandler(object sender, CreateUserCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void DeleteCampaignCompletedEventHandler(object sender, DeleteCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetCampaignRepliesCompletedEventHandler(object sender, GetCampaignRepliesCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetCampaignStatusCompletedEventHandler(object sender, GetCampaignStatusCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetCampaignUnreadRepliesCompletedEventHandler(object sender, GetCampaignUnreadRepliesCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetCampaignsCompletedEventHandler(object sender, GetCampaignsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetClientStatusCompletedEventHandler(object sender, GetClientStatusCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetDeliveryReportsCompletedEventHandler(object sender, GetDeliveryReportsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetIdentifiersCompletedEventHandler(object sender, GetIdentifiersCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetListMSISDNSCompletedEventHandler(object sender, GetListMSISDNSCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetListMSISDNSFrgnCompletedEventHandler(object sender, GetListMSISDNSFrgnCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetListsCompletedEventHandler(object sender, GetListsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetLogMessagesCompletedEventHandler(object sender, GetLogMessagesCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetUsersCompletedEventHandler(object sender, GetUsersCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void RemoveListAllMSISDNCompletedEventHandler(object sender, RemoveListAllMSISDNCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void RemoveListMSISDNCompletedEventHandler(object sender, RemoveListMSISDNCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void RemoveListMSISDNFrgnCompletedEventHandler(object sender, RemoveListMSISDNFrgnCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendCampaignAutoDedicatedReplyCompletedEventHandler(object sender, SendCampaignAutoDedicatedReplyCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendCampaignAutoReplyCompletedEventHandler(object sender, SendCampaignAutoReplyCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendCampaignCompletedEventHandler(object sender, SendCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendCampaignDeliveryCompletedEventHandler(object sender, SendCampaignDeliveryCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendCampaignSelIdCompletedEventHandler(object sender, SendCampaignSelIdCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendCampaignWapPushCompletedEventHandler(object sender, SendCampaignWapPushCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendSMSCompletedEventHandler(object sender, SendSMSCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendSMSSelIdCompletedEventHandler(object sender, SendSMSSelIdCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SendWapPushCompletedEventHandler(object sender, SendWapPushCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SetListStatusCompletedEventHandler(object sender, SetListStatusCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void SetUserDataCompletedEventHandler(object sender, SetUserDataCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void TerminateCampaignCompletedEventHandler(object sender, TerminateCampaignCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void UpdateListMSISDNCompletedEventHandler(object sender, UpdateListMSISDNCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void UpdateListMSISDNFrgnCompletedEventHandler(object sender, UpdateListMSISDNFrgnCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void UpdateListMemberCompletedEventHandler(object sender, UpdateListMemberCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void UpdateUserDataCompletedEventHandler(object sender, UpdateUserDataCompletedEventArgs e);
}
