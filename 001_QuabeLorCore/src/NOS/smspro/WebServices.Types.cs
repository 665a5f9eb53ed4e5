// Stand-in types of the NOS SMS Pro proxy (the operator's service description is not at hand): the 8 data
// types WebServices.cs names (no member of theirs is read) and the *CompletedEventArgs its async methods
// and ServicesUI.cs's delegates name, in the short form the generated code needs (no caller reads Result).
#pragma warning disable 1591

namespace QuabeLor.Core.NOS.smspro {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class DeliveryReport {
    }

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class LogMessage {
    }

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class User {
    }

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class ReplyStr {
    }

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class Reply {
    }

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class List {
    }

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class Campaign {
    }

    /// <remarks/>
    [Serializable()]
    [SoapType(Namespace="http://smspro.optimus.pt/smspro/")]
    public partial class MemberData {
    }

    /// <remarks/>
    public partial class AdAeternumActivateCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Only exception, cancelled and userState reach the AsyncCompletedEventArgs base, which
        /// returns them as the Error, Cancelled and UserState a completion handler reads.
        /// </summary>
        internal AdAeternumActivateCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AdAeternumAddCodeToCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The constructor is internal, so these arguments can only be created inside this
        /// assembly; code elsewhere just receives and reads them.
        /// </summary>
        internal AdAeternumAddCodeToCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AdAeternumCreateCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A non-null exception becomes Error, and the base's RaiseExceptionIfNecessary then throws
        /// a TargetInvocationException wrapping it.
        /// </summary>
        internal AdAeternumCreateCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AdAeternumDeactivateCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// When cancelled is true and exception is null, RaiseExceptionIfNecessary throws
        /// InvalidOperationException.
        /// </summary>
        internal AdAeternumDeactivateCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AdAeternumGetCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// userState comes back as UserState, letting one handler serve several pending calls: with
        /// states "a" and "b" outstanding, UserState tells which finished.
        /// </summary>
        internal AdAeternumGetCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AdAeternumGetCampaignsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Being partial, the class can gain members from another declaration in the same namespace
        /// and assembly.
        /// </summary>
        internal AdAeternumGetCampaignsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AdAeternumRemoveCodeOfCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error, Cancelled and UserState are fixed here; the base class gives handlers no way to
        /// change them afterwards.
        /// </summary>
        internal AdAeternumRemoveCodeOfCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AdAeternumUpdateCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A null exception with cancelled false describes a completion that neither failed nor was
        /// cancelled.
        /// </summary>
        internal AdAeternumUpdateCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AddListAllMSISDNCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// userState may be null; UserState then reads back null, so handlers matching on it must
        /// allow for that.
        /// </summary>
        internal AddListAllMSISDNCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AddListMSISDNCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// RaiseExceptionIfNecessary checks Error before Cancelled, so with both set the wrapped
        /// exception is thrown rather than the cancellation error.
        /// </summary>
        internal AddListMSISDNCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class AddListMemberCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Handlers typed for AsyncCompletedEventArgs accept this class too, reading the same three
        /// values through the base type.
        /// </summary>
        internal AddListMemberCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class CalculateNextRunCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The values go to the base unchecked, so whatever the caller passes is exactly what the
        /// handler sees.
        /// </summary>
        internal CalculateNextRunCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class CancelCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled true with a null Error leaves the handler nothing to use beyond UserState.
        /// </summary>
        internal CancelCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class CreateListCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The internal constructor keeps creation within this assembly, while the public class
        /// lets handlers elsewhere name the type.
        /// </summary>
        internal CreateListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class CreateUserCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error holds the exception object itself; RaiseExceptionIfNecessary wraps it only when
        /// throwing, and Error stays unchanged.
        /// </summary>
        internal CreateUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class DeleteCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Handlers match the call by UserState, so two calls sharing one state object cannot be
        /// told apart.
        /// </summary>
        internal DeleteCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetCampaignRepliesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Partial, so extra members for this class can sit in a separate declaration.
        /// </summary>
        internal GetCampaignRepliesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetCampaignStatusCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The base stores exception, cancelled and userState and hands them to each handler that
        /// reads Error, Cancelled and UserState.
        /// </summary>
        internal GetCampaignStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetCampaignUnreadRepliesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Success is a null exception with cancelled false; either of the other cases makes
        /// RaiseExceptionIfNecessary throw.
        /// </summary>
        internal GetCampaignUnreadRepliesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetCampaignsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Only the three base values travel with the completion, so any further data a handler
        /// needs must come through UserState.
        /// </summary>
        internal GetCampaignsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetClientStatusCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Handlers can compare UserState by reference; the userState given here is the object they
        /// compare against.
        /// </summary>
        internal GetClientStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetDeliveryReportsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Being internal, this constructor cannot be called from other assemblies, which only see
        /// instances built here.
        /// </summary>
        internal GetDeliveryReportsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetIdentifiersCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A TargetInvocationException from RaiseExceptionIfNecessary keeps the original exception
        /// in InnerException, the same object Error returns.
        /// </summary>
        internal GetIdentifiersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetListMSISDNSCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// cancelled and exception are independent inputs; the base keeps both even when both are
        /// set.
        /// </summary>
        internal GetListMSISDNSCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetListMSISDNSFrgnCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Values set here are what every handler attached to the completion reads.
        /// </summary>
        internal GetListMSISDNSFrgnCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetListsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// With exception null and cancelled false, RaiseExceptionIfNecessary returns without
        /// throwing.
        /// </summary>
        internal GetListsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetLogMessagesCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A handler typed for the base class reads Error, Cancelled and UserState the same way for
        /// this type as for the others here.
        /// </summary>
        internal GetLogMessagesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class GetUsersCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// No check is made on userState or exception; nulls pass straight to the base.
        /// </summary>
        internal GetUsersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class RemoveListAllMSISDNCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// userState lets one shared handler route completions: code that starts two calls with
        /// states 1 and 2 reads 1 or 2 back.
        /// </summary>
        internal RemoveListAllMSISDNCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class RemoveListMSISDNCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Cancelled true makes RaiseExceptionIfNecessary throw InvalidOperationException whenever
        /// Error is null.
        /// </summary>
        internal RemoveListMSISDNCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class RemoveListMSISDNFrgnCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Partial, so another declaration of this class in the same namespace and assembly may
        /// extend it.
        /// </summary>
        internal RemoveListMSISDNFrgnCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendCampaignAutoDedicatedReplyCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The internal constructor means only this assembly produces these arguments.
        /// </summary>
        internal SendCampaignAutoDedicatedReplyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendCampaignAutoReplyCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Error stays null unless an exception is passed, so a null check on Error comes before
        /// checking Cancelled.
        /// </summary>
        internal SendCampaignAutoReplyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The three values are read-only after construction, so several handlers can share one
        /// instance without altering it.
        /// </summary>
        internal SendCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendCampaignDeliveryCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// RaiseExceptionIfNecessary tests the exception first and then cancellation, so when both
        /// are set the exception wins.
        /// </summary>
        internal SendCampaignDeliveryCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendCampaignSelIdCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// UserState is typed object, so handlers cast it back to the type the state was given as.
        /// </summary>
        internal SendCampaignSelIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendCampaignWapPushCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Nothing here validates the arguments; a pair such as cancelled true together with an
        /// exception is kept as given.
        /// </summary>
        internal SendCampaignWapPushCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendSMSCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Nothing on the instance resets it; Error, Cancelled and UserState stay as constructed.
        /// </summary>
        internal SendSMSCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendSMSSelIdCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Being AsyncCompletedEventArgs, it passes wherever the base type is expected, such as a
        /// handler shared across these operations.
        /// </summary>
        internal SendSMSSelIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SendWapPushCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The exception passed becomes Error as the same object, so its type and stack trace are
        /// what handlers inspect.
        /// </summary>
        internal SendWapPushCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SetListStatusCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// userState may be any object, including null, and the base does not inspect it.
        /// </summary>
        internal SetListStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class SetUserDataCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Other assemblies receive instances but cannot create them, because construction is
        /// internal.
        /// </summary>
        internal SetUserDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class TerminateCampaignCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// A non-null Error means RaiseExceptionIfNecessary throws TargetInvocationException,
        /// whatever cancelled holds.
        /// </summary>
        internal TerminateCampaignCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class UpdateListMSISDNCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Partial like every class in this file, so further members can come from another
        /// declaration.
        /// </summary>
        internal UpdateListMSISDNCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class UpdateListMSISDNFrgnCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// With a null exception and a false cancelled, the base records a plain successful
        /// completion.
        /// </summary>
        internal UpdateListMSISDNFrgnCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class UpdateListMemberCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Handlers that distinguish concurrent calls rely on distinct userState objects; reusing
        /// one object makes the completions look identical.
        /// </summary>
        internal UpdateListMemberCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    /// <remarks/>
    public partial class UpdateUserDataCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The last three arguments go to the base in the same order they were received.
        /// </summary>
        internal UpdateUserDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
}

#pragma warning restore 1591
