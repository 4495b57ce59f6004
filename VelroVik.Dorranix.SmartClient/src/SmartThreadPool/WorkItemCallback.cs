namespace VelroVik.Framework.SmartThreadPool
{
    /// <summary>
    /// A unit of work run by a pool thread.
    /// </summary>
    public delegate object WorkItemCallback(object state);
}
