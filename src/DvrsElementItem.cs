/*
 * Holds one node of a small element tree: a name, an optional attribute value and a text value
 * that are fixed at construction, plus children appended one by one through Add.
 */
namespace ASTRO.ConfigurationEditor.SpecialOperations
{
    using System.Collections.Generic;

    public class DvrsElementItem
    {
        private string elementName;
        private string attrValue;
        private string elementValue;
        /// <summary>
        /// Stays null until the first Add, so a leaf node reports a null ChildList rather than an
        /// empty list, and readers must check for null.
        /// </summary>
        private List<DvrsElementItem> childList = null;

        internal string ElementName
        {
            get
            {
                return this.elementName;
            }
        }

        internal string AttrValue
        {
            get
            {
                return this.attrValue;
            }
        }

        internal string ElementValue
        {
            get
            {
                return this.elementValue;
            }
        }

        internal List<DvrsElementItem> ChildList
        {
            get
            {
                return this.childList;
            }
        }

        internal DvrsElementItem(string elementName, string attrValue = null, string elementValue = null)
        {
            this.elementName = elementName;
            this.attrValue = attrValue;
            this.elementValue = elementValue;
        }

        /// <summary>
        /// Creates the child list on first use, then appends in call order; duplicates are kept.
        /// </summary>
        internal void Add(DvrsElementItem item)
        {
            if (this.childList == null)
                this.childList = new List<DvrsElementItem>();

            this.childList.Add(item);
        }
    }
}
