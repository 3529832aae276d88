/*
 * Hosts the publisher end of the duplex contract as one shared instance. Subscribe and Unsubscribe
 * add and remove the calling session's callback channel in a static list. PublishMessage is a
 * static method, not an operation, that pushes an event to every listed channel and drops the
 * channels that fail. Every change to the list takes the lock on the list itself.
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

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PublisherService : IPublisher
    {
        #region Members

        /// <summary>
        /// Static, so the list is shared by the whole process; it holds at most one entry per
        /// channel because Subscribe checks Contains before it adds.
        /// </summary>
        private static List<ISubscriber> subscribers = new List<ISubscriber>();

        // If client(IAStorPropertiesWindow) runs in the same space, we need to notify IaStorSvc.
        public static bool mClientPlatform { private get; set; }

        #endregion // Members

        /// <summary>
        /// Returns the flag set by the hosting code; as a non-initiating operation, it can only be
        /// called inside a session that Subscribe started.
        /// </summary>
        public bool GetClientBit()
        {
            return mClientPlatform;
        }

        #region Methods

        /// <summary>
        /// Called to trigger the event to be sent to the subscribed listeners.
        /// </summary>
        public static void PublishMessage(StorageEventType eventType,
                                                     EventSeverity eventSeverity,
                                                     ServiceSystemEvent systemEvent,
                                                     ServiceDiskEvent diskEvent,
                                                     ServiceVolumeEvent volumeEvent)
        {
            // Looping over a copy lets failed subscribers be removed from the list inside the loop
            // without breaking the enumeration.
            foreach (ISubscriber subscriber in subscribers.ToArray())
            {
                // Only communication failures and closed channels are caught; any other exception
                // leaves the method, and the remaining subscribers in the copy are not called.
                try
                {
                    subscriber.PublisherCallback( eventType, eventSeverity, systemEvent, diskEvent, volumeEvent );
                }
                catch (CommunicationException)
                {
                    // The subscriber has gone: drop it and go on to the others.
                    lock (subscribers)
                    {
                        subscribers.Remove(subscriber);
                    }
                }
                catch (InvalidOperationException)
                {
                    // The subscriber's channel is closed: drop it and go on to the others.
                    lock (subscribers)
                    {
                        subscribers.Remove(subscriber);
                    }
                }
            }
        }

        public bool Subscribe()
        {
            ISubscriber callback = OperationContext.Current.GetCallbackChannel<ISubscriber>();
            if (callback == null)
            {
                // Without a callback channel nothing can be delivered, so the caller is told that
                // the subscription failed.
                return false;
            }
            
            lock (subscribers)
            {
                if (!subscribers.Contains(callback))
                {
                    subscribers.Add(callback);
                }
            }

            // Also true when the channel was already listed.
            return true;
        }

        public bool Unsubscribe()
        {
            ISubscriber callback = OperationContext.Current.GetCallbackChannel<ISubscriber>();
            if (callback == null)
            {
                return false;
            }

            lock (subscribers)
            {
                if (subscribers.Contains(callback))
                {
                    subscribers.Remove(callback);
                }
            }

            // True even if the channel was never subscribed; false only when there is no callback
            // channel.
            return true;
        }

        #endregion // Methods
    }
}
