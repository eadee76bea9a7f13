namespace Pritatro.CommonCPS.Server.CommonDBConstants
{
    /// <summary>
    /// The radio product families.
    /// </summary>
    public enum ProductFamily
    {
        /// <summary>
        /// ASTRO APX radios.
        /// </summary>
        ASTROAPX
    }

    /// <summary>
    /// The kinds of system.
    /// </summary>
    public enum AstroSystemType
    {
        /// <summary>
        /// A conventional system.
        /// </summary>
        Conventional,

        /// <summary>
        /// A trunking system.
        /// </summary>
        Trunking
    }

    /// <summary>
    /// The kinds of system, with the trunking protocol.
    /// </summary>
    public enum AstroSystemSubType
    {
        /// <summary>
        /// A conventional system.
        /// </summary>
        Conventional,

        /// <summary>
        /// An ASTRO 25 trunking system.
        /// </summary>
        Astro25,

        /// <summary>
        /// A Type II trunking system.
        /// </summary>
        TypeTwo
    }
}
