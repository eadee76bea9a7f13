using System.Collections.Generic;

namespace BL.Core.Interface
{
    /// <summary>
    /// One record of a set: its fields and child sets.
    /// </summary>
    public interface IRecord : INode, INodePath
    {
        /// <summary>
        /// The identifier that reference fields hold to point at this record.
        /// </summary>
        string UUID { get; }

        /// <summary>
        /// The record's index in its set.
        /// </summary>
        int RecNum { get; }

        /// <summary>
        /// The reference fields of the records of every set with that name that point at this
        /// record.
        /// </summary>
        IList<IRefField> ListAllReferFieldsInSet(string setName);

        /// <summary>
        /// The child set with that name, or null.
        /// </summary>
        IRecSet GetRecSetFromSelf(string name);
    }
}
