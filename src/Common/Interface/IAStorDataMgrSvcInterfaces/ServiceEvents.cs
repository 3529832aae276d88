/*
 * Declares the data-contract structs that carry an event's system, disk and volume details across
 * the callback. Any field the sender leaves unset arrives with its default value, such as zero or
 * null.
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
    public struct ServiceSystemEvent
    {
        [DataMember]
        public StorageEventType EventTitle;
        [DataMember]
        public StorageEventType EventDescription;
        /// <summary>
        /// Typed as object[], so its elements are whatever values the sender supplies;
        /// ServiceMessageEventArgs substitutes a placeholder when the array is null.
        /// </summary>
        [DataMember]
        public object[] EventArguments;
        [DataMember]
        public SystemStateType SystemState;
        [DataMember]
        public int RemainingDays;
    }

    [DataContract]
    public struct ServiceDiskEvent
    {
        [DataMember]
        public DiskType Type;
        [DataMember]
        public int ParentController;
        [DataMember]
        public ControllerType ParentControllerType;
        [DataMember]
        public string Port;
        [DataMember]
        public string Phy;
        [DataMember]
        public uint Slot;
        [DataMember]
        public bool DirectAttached;
        [DataMember]
        public DiskUsage Usage;
    }

    [DataContract]
    public struct ServiceVolumeEvent
    {
        [DataMember]
        public object VolumeName;
    }
}
