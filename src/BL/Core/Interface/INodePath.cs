namespace BL.Core.Interface
{
    /// <summary>
    /// Finds fields and record sets from a record.
    /// </summary>
    public interface INodePath
    {
        /// <summary>
        /// The field with that ID, or null.
        /// </summary>
        IField GetField(string id);

        /// <summary>
        /// "/X" gives the top-level set X; any other path the child set of that name.
        /// </summary>
        IRecSet GetRecSetByAbsOrRelPath(string path);
    }
}
