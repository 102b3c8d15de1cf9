namespace Clients.SailPlay.Interfaces
{
    /// <summary>
    /// Settings for SailPlay
    /// </summary>
    public interface ISailPlayConfig
    {
        /// <summary>
        /// SailPlay server path 
        /// </summary>
        string Server
        { get; set; }
        string PinCode
        { get; set; }
        /// <summary>
        /// Authenticator sends this with every GET and POST as store_department_id.
        /// </summary>
        string StoreDepartmentId
        { get; set; }
        string StoreDepartmentKey
        { get; set; }
    }
}
