namespace Pritatro.CommonCPS.Server.EntityModel
{
    /// <summary>
    /// One trunking system of a codeplug, as listed to the user.
    /// </summary>
    public class APXSystemInfoSummary
    {
        /// <summary>
        /// The system ID of the system's FNE.
        /// </summary>
        public long SystemId { get; set; }

        /// <summary>
        /// The system's key name.
        /// </summary>
        public string SystemName { get; set; }

        /// <summary>
        /// An AstroSystemType value.
        /// </summary>
        public int SystemType { get; set; }

        /// <summary>
        /// An AstroSystemSubType value.
        /// </summary>
        public int SystemSubType { get; set; }

        /// <summary>
        /// The home WACN ID of the system's FNE.
        /// </summary>
        public int HomeWacnId { get; set; }
    }
}
