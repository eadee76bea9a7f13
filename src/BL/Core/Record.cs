using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BL.Core.Interface;

namespace BL.Core
{
    /// <summary>
    /// One record of a set: its fields, then its child sets.
    /// </summary>
    public class Record : Node, IRecord
    {
        private readonly List<Field> fields = new List<Field>();
        private readonly List<RecSet> recSets = new List<RecSet>();

        /// <summary>
        /// Builds the fields and child sets that the set's schema element holds, with a new UUID.
        /// </summary>
        internal Record(RecSet parent, XmlElement definition)
        {
            this.parent = parent;
            this.UUID = Guid.NewGuid().ToString();
            foreach (XmlElement child in definition.SelectNodes("Field"))
            {
                this.fields.Add(Field.Create(child, this));
            }

            foreach (XmlElement child in definition.SelectNodes("RecSet"))
            {
                this.recSets.Add(new RecSet(child, this));
            }
        }

        /// <summary>
        /// The identifier that reference fields hold to point at this record.
        /// </summary>
        public string UUID { get; internal set; }

        /// <summary>
        /// The name of the record's set.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.parent.Name;
            }
        }

        /// <summary>
        /// The fields, then the child sets.
        /// </summary>
        public override INode[] Children
        {
            get
            {
                return this.fields.Cast<INode>().Concat(this.recSets).ToArray();
            }
        }

        /// <summary>
        /// The record's index in its set.
        /// </summary>
        public int RecNum
        {
            get
            {
                return Array.IndexOf(this.parent.Children, this);
            }
        }

        /// <summary>
        /// The field with that ID or the child set with that name, or null.
        /// </summary>
        public override INode GetChild(string name)
        {
            return this.Children.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// The field with that ID, or null.
        /// </summary>
        public IField GetField(string id)
        {
            return this.fields.FirstOrDefault(f => f.Name == id);
        }

        /// <summary>
        /// The child set with that name, or null.
        /// </summary>
        public IRecSet GetRecSetFromSelf(string name)
        {
            return this.recSets.FirstOrDefault(s => s.Name == name);
        }

        /// <summary>
        /// "/X" gives the top-level set X; any other path the child set of that name.
        /// </summary>
        public IRecSet GetRecSetByAbsOrRelPath(string path)
        {
            return path.StartsWith("/", StringComparison.Ordinal) ? this.GetRecSetOfTopLevel(path.Substring(1)) : this.GetRecSetFromSelf(path);
        }

        /// <summary>
        /// The reference fields of the records of every set with that name that point at this
        /// record.
        /// </summary>
        public IList<IRefField> ListAllReferFieldsInSet(string setName)
        {
            return this.FindRecSets(setName).SelectMany(s => s).SelectMany(r => ((Record)r).fields).OfType<IRefField>().Where(f => f.SelRecord == this).ToList();
        }
    }
}
