/*
 * Receives publisher callbacks on the client and raises each one again as a .NET event that
 * carries a ServiceMessageEventArgs. Client code can then react by attaching a handler, without
 * implementing the callback contract itself.
 */
namespace IAStorDataMgrSvcInterfaces
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.Specialized;
    using global::System.Diagnostics;
    using global::System.Threading;
    using IAStorCommon;

    public class PublisherClient : ISubscriber
    {
        #region Properties

        /// <summary>
        /// Raised once for each callback; when no handler is attached, the callback's data is
        /// discarded.
        /// </summary>
        public event EventHandler<ServiceMessageEventArgs> MessageEventHandler;

        #endregion

        #region Methods

        public void PublisherCallback(StorageEventType eventType,
                                    EventSeverity eventSeverity,
                                    ServiceSystemEvent systemEvent,
                                    ServiceDiskEvent diskEvent,
                                    ServiceVolumeEvent volumeEvent)
        {
            // Raise the event if there is a subscriber.
            if (MessageEventHandler != null)
            {
                // The five callback values go into a new ServiceMessageEventArgs, which replaces a
                // null EventArguments array with a placeholder before any handler sees it.
                MessageEventHandler(this,
                                    new ServiceMessageEventArgs(eventType,
                                                                eventSeverity,
                                                                systemEvent,
                                                                diskEvent,
                                                                volumeEvent));
            }
        }

        #endregion
    }
}
