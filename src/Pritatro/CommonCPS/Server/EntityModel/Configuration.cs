namespace Pritatro.CommonCPS.Server.EntityModel
{
    /// <summary>
    /// A stored configuration whose data is applied under a codeplug's own data.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Codeplug data as XML text, or null.
        /// </summary>
        public string Data { get; set; }
    }
}
