using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BL.Core.Interface;

namespace BL.Core
{
    /// <summary>
    /// A codeplug document; it is its own root node, whose children are the top-level sets.
    /// </summary>
    public class BLDocument : Node, IBLDocument
    {
        private readonly List<RecSet> recSets = new List<RecSet>();

        /// <summary>
        /// Builds every top-level set of the schema with its MinNum default records.
        /// </summary>
        internal BLDocument(XmlElement schema, string codeplugVersion)
        {
            this.CodeplugVersion = codeplugVersion;
            foreach (XmlElement definition in schema.SelectNodes("RecSet"))
            {
                this.recSets.Add(new RecSet(definition, this));
            }
        }

        /// <summary>
        /// The document itself.
        /// </summary>
        public INode Root
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The codeplug's version, e.g. "R13.02.00".
        /// </summary>
        public string CodeplugVersion { get; private set; }

        /// <summary>
        /// The root's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Codeplug";
            }
        }

        /// <summary>
        /// The top-level sets.
        /// </summary>
        public override INode[] Children
        {
            get
            {
                return this.recSets.ToArray();
            }
        }

        /// <summary>
        /// The top-level set with that name, or null.
        /// </summary>
        public override INode GetChild(string name)
        {
            return this.recSets.FirstOrDefault(s => s.Name == name);
        }
    }
}
