namespace ZALRELIN.Device
{
    /// <summary>
    /// The states a background task passes through: Waiting, then Running, and last one of
    /// Completed, Failed or Cancelled.
    /// </summary>
    public enum AsyncTaskState
    {
        Waiting,
        Running,
        Completed,
        Failed,
        Cancelled
    }
}
