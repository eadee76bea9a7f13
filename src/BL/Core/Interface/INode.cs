namespace BL.Core.Interface
{
    /// <summary>
    /// One node of a codeplug document: the root, a record set, a record or a field.
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// A set's name, a record's set name or a field's ID.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The node that holds this one; null on the root.
        /// </summary>
        INode Parent { get; }

        /// <summary>
        /// The root's top-level sets, a set's records, a record's fields then child sets; a field
        /// has none.
        /// </summary>
        INode[] Children { get; }

        /// <summary>
        /// On a record, its field with that ID or child set with that name; on the root, that
        /// top-level set; else null.
        /// </summary>
        INode GetChild(string name);

        /// <summary>
        /// The top-level set of this node's document with that name, or null.
        /// </summary>
        IRecSet GetRecSetOfTopLevel(string name);

        /// <summary>
        /// The first record of that top-level set of this node's document, or null.
        /// </summary>
        IRecord GetRadioIdentityModelOptionRecord(string name);
    }
}
