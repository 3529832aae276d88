namespace IAStorCommon
{
    /// <summary>
    /// Kind of storage event that the service publishes.
    /// </summary>
    public enum StorageEventType
    {
        /// <summary>
        /// Listed first so the zero default is Unknown. The example matches typed input against
        /// these names exactly, so renaming a member changes what it accepts.
        /// </summary>
        Unknown,
        DiskAdded,
        DiskRemoved
    }

    /// <summary>
    /// Severity of a published storage event.
    /// </summary>
    public enum EventSeverity
    {
        /// <summary>
        /// First member, so the zero default severity is Information.
        /// </summary>
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// State of the storage system.
    /// </summary>
    public enum SystemStateType
    {
        Unknown,
        Normal,
        Degraded
    }

    /// <summary>
    /// Kind of disk.
    /// </summary>
    public enum DiskType
    {
        Unknown,
        HardDisk,
        SolidState
    }

    /// <summary>
    /// Mode of the controller a disk is attached to.
    /// </summary>
    public enum ControllerType
    {
        Unknown,
        Ahci,
        Raid
    }

    /// <summary>
    /// What a disk is used for.
    /// </summary>
    public enum DiskUsage
    {
        Unknown,
        Available,
        ArrayMember,
        Spare
    }
}
