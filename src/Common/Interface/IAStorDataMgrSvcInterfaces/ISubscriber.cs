/*
 * Declares the callback that a publisher invokes on each subscribed client, passing an event's
 * type and severity plus its system, disk and volume details.
 */
namespace IAStorDataMgrSvcInterfaces
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.Specialized;
    using global::System.Diagnostics;
    using global::System.ServiceModel;
    using global::System.Threading;
    using IAStorCommon;

    /// <summary>
    /// PublisherCallback Method is called by the publisher(classroom).
    /// </summary>
    public interface ISubscriber
    {
        /// <summary>
        /// One-way, so the publisher does not wait for the client to handle the event before its
        /// call returns.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void PublisherCallback(   StorageEventType eventType,
                                    EventSeverity eventSeverity,
                                    ServiceSystemEvent systemEvent,
                                    ServiceDiskEvent diskEvent,
                                    ServiceVolumeEvent volumeEvent);
    }
}
