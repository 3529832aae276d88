/*
 * Bundles one publisher event's type, severity and detail structs into EventArgs for
 * PublisherClient's handlers. It is also a data contract, so it can be serialized.
 */
namespace IAStorDataMgrSvcInterfaces
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.Specialized;
    using global::System.Diagnostics;
    using global::System.Runtime.Serialization;
    using IAStorCommon;

    [DataContract]
    public class ServiceMessageEventArgs : EventArgs
    {
        [DataMember]
        public StorageEventType EventType;
        [DataMember]
        public EventSeverity Severity;
        [DataMember]
        public ServiceSystemEvent SystemEvent;
        [DataMember]
        public ServiceDiskEvent DiskEvent;
        [DataMember]
        public ServiceVolumeEvent VolumeEvent;

        public ServiceMessageEventArgs(StorageEventType eventType,
                                    EventSeverity eventSeverity,
                                    ServiceSystemEvent systemEvent,
                                    ServiceDiskEvent diskEvent,
                                    ServiceVolumeEvent volumeEvent)
        {
            EventType = eventType;
            Severity = eventSeverity;
            SystemEvent = systemEvent;
            DiskEvent = diskEvent;
            VolumeEvent = volumeEvent;

            // Set default event argument to not be null.
            if (systemEvent.EventArguments == null)
            {
                // SystemEvent holds a copy of the struct, so this changes only that copy and not
                // the caller's systemEvent; for example, a null array becomes a one-element array
                // that holds "Unknown".
                SystemEvent.EventArguments = new object[] { "Unknown" };
            }
        }
    }
}
