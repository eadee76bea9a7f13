using System.Collections.Generic;
using System.Linq;
using BL.Core.Interface;

namespace BL.Core
{
    /// <summary>
    /// What every node of a document shares: its parent and the look-ups from it to the
    /// document's top-level sets.
    /// </summary>
    public abstract class Node : INode
    {
        /// <summary>
        /// The node that holds this one; null on the root.
        /// </summary>
        protected INode parent;

        /// <summary>
        /// A set's name, a record's set name or a field's ID.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// The node that holds this one; null on the root.
        /// </summary>
        public INode Parent
        {
            get
            {
                return this.parent;
            }
        }

        /// <summary>
        /// The nodes this one holds, in order.
        /// </summary>
        public abstract INode[] Children { get; }

        /// <summary>
        /// Null unless the node holds named children.
        /// </summary>
        public virtual INode GetChild(string name)
        {
            return null;
        }

        /// <summary>
        /// The top-level set of this node's document with that name, or null.
        /// </summary>
        public IRecSet GetRecSetOfTopLevel(string name)
        {
            return this.GetRoot().GetChild(name) as IRecSet;
        }

        /// <summary>
        /// The first record of that top-level set of this node's document, or null.
        /// </summary>
        public IRecord GetRadioIdentityModelOptionRecord(string name)
        {
            IRecSet recSet = this.GetRecSetOfTopLevel(name);
            return (recSet == null) ? null : recSet.FirstOrDefault();
        }

        /// <summary>
        /// Every set with that name anywhere in this node's document, top-level or nested.
        /// </summary>
        internal IEnumerable<IRecSet> FindRecSets(string name)
        {
            return Descendants(this.GetRoot()).OfType<IRecSet>().Where(s => s.Name == name);
        }

        private INode GetRoot()
        {
            INode root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }

            return root;
        }

        private static IEnumerable<INode> Descendants(INode node)
        {
            foreach (INode child in node.Children)
            {
                yield return child;
                foreach (INode descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
