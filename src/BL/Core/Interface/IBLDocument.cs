namespace BL.Core.Interface
{
    /// <summary>
    /// A codeplug loaded as a tree of record sets, records and fields.
    /// </summary>
    public interface IBLDocument
    {
        /// <summary>
        /// The node whose children are the top-level sets.
        /// </summary>
        INode Root { get; }

        /// <summary>
        /// The codeplug's version, e.g. "R13.02.00".
        /// </summary>
        string CodeplugVersion { get; }
    }
}
