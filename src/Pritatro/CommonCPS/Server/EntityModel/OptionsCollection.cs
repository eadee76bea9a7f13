using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Pritatro.CommonCPS.Server.EntityModel
{
    /// <summary>
    /// One option of a radio.
    /// </summary>
    public class HOption
    {
        /// <summary>
        /// The option's ID.
        /// </summary>
        public int OptionID { get; set; }

        /// <summary>
        /// The option's code, e.g. "QA01648".
        /// </summary>
        public string OptionTag { get; set; }
    }

    /// <summary>
    /// The options of a radio.
    /// </summary>
    public class OptionsCollection : List<HOption>
    {
        /// <summary>
        /// Whether an option has that ID.
        /// </summary>
        public bool ContainOptionID(int optionID)
        {
            return this.GetOptionByID(optionID) != null;
        }

        /// <summary>
        /// The option with that ID, or null.
        /// </summary>
        public HOption GetOptionByID(int optionID)
        {
            return this.FirstOrDefault(o => o.OptionID == optionID);
        }

        /// <summary>
        /// Reads a collection from the XML that XmlSerializer writes for it.
        /// </summary>
        public static OptionsCollection DeserializeFromXML(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (OptionsCollection)new XmlSerializer(typeof(OptionsCollection)).Deserialize(reader);
            }
        }
    }
}
