using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using BL.Core.Interface;

namespace BL.Core
{
    /// <summary>
    /// An ordered set of records, shaped by its RecSet element of the schema.
    /// </summary>
    public class RecSet : Node, IRecSet
    {
        private readonly XmlElement definition;
        private readonly List<IRecord> records = new List<IRecord>();

        /// <summary>
        /// Builds the set with its MinNum default records.
        /// </summary>
        internal RecSet(XmlElement definition, INode parent)
        {
            this.definition = definition;
            this.parent = parent;
            for (int i = 0; i < this.MinNum; i++)
            {
                this.AppendRecordWiChildSet();
            }
        }

        /// <summary>
        /// The set's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.definition.GetAttribute("Name");
            }
        }

        /// <summary>
        /// The records, in order.
        /// </summary>
        public override INode[] Children
        {
            get
            {
                return this.records.ToArray();
            }
        }

        /// <summary>
        /// The record at that index.
        /// </summary>
        public IRecord this[int index]
        {
            get
            {
                return this.records[index];
            }
        }

        /// <summary>
        /// The fewest records the set should hold.
        /// </summary>
        public int MinNum
        {
            get
            {
                return int.Parse(this.definition.GetAttribute("Min"), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The most records the set can hold.
        /// </summary>
        public int MaxNum
        {
            get
            {
                return int.Parse(this.definition.GetAttribute("Max"), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Whether count more records fit under MaxNum.
        /// </summary>
        public bool CanAppendRecords(int count)
        {
            return this.records.Count + count <= this.MaxNum;
        }

        /// <summary>
        /// Appends a record with every field at its default, every child set holding its MinNum
        /// such records, and a new UUID.
        /// </summary>
        public IRecord AppendRecordWiChildSet()
        {
            if (!this.CanAppendRecords(1))
            {
                throw new InvalidOperationException("The record set " + this.Name + " is full.");
            }

            Record record = new Record(this, this.definition);
            this.records.Add(record);
            return record;
        }

        /// <summary>
        /// Removes the record from the set.
        /// </summary>
        public void DelRecord(IRecord record)
        {
            this.records.Remove(record);
        }

        /// <summary>
        /// Removes each of the records from the set.
        /// </summary>
        public void DelRecords(IEnumerable<IRecord> records)
        {
            foreach (IRecord record in records.ToList())
            {
                this.DelRecord(record);
            }
        }

        /// <summary>
        /// Enumerates the records in order.
        /// </summary>
        public IEnumerator<IRecord> GetEnumerator()
        {
            return this.records.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
