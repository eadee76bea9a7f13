using System.Collections.Generic;

namespace BL.Core.Interface
{
    /// <summary>
    /// An ordered set of records of one kind.
    /// </summary>
    public interface IRecSet : INode, IEnumerable<IRecord>
    {
        /// <summary>
        /// The record at that index.
        /// </summary>
        IRecord this[int index] { get; }

        /// <summary>
        /// The fewest records the set should hold.
        /// </summary>
        int MinNum { get; }

        /// <summary>
        /// The most records the set can hold.
        /// </summary>
        int MaxNum { get; }

        /// <summary>
        /// Whether count more records fit under MaxNum.
        /// </summary>
        bool CanAppendRecords(int count);

        /// <summary>
        /// Appends a record with default fields and child sets; throws InvalidOperationException on
        /// a full set.
        /// </summary>
        IRecord AppendRecordWiChildSet();

        /// <summary>
        /// Removes the record from the set.
        /// </summary>
        void DelRecord(IRecord record);

        /// <summary>
        /// Removes each of the records from the set.
        /// </summary>
        void DelRecords(IEnumerable<IRecord> records);
    }
}
