/*
 * Defines the service side of a duplex contract: a client starts a session with Subscribe, which
 * supplies its ISubscriber callback, may then call GetClientBit, and ends the session with
 * Unsubscribe.
 */
namespace IAStorDataMgrSvcInterfaces
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.Specialized;
    using global::System.Diagnostics;
    using global::System.ServiceModel;
    using global::System.Threading;

    /// <summary>
    /// ISubscribe/IUnsubcribe  Methods are called by subscribers, such as joining of a classroom.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ISubscriber), SessionMode = SessionMode.Required)]
    public interface IPublisher
    {
        [OperationContract(IsInitiating = true)]
        bool Subscribe();

        /// <summary>
        /// Terminating, so no further operations follow this one on the session.
        /// </summary>
        [OperationContract(IsInitiating = false, IsTerminating = true)]
        bool Unsubscribe();

        [OperationContract(IsInitiating = false)]
        bool GetClientBit();
    }
}
