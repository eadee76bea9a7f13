using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using BL.Core;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.EntityModel;

namespace ASTRO.Utility
{
    /// <summary>
    /// Loads codeplugs into documents shaped by the radio schema, and moves codeplugs to the
    /// schema's version.
    /// </summary>
    public class RadioData_Operations
    {
        private static readonly RadioData_Operations singleInstance = new RadioData_Operations();
        private readonly XmlDocument schema = new XmlDocument();

        private RadioData_Operations()
        {
            using (Stream stream = typeof(RadioData_Operations).Assembly.GetManifestResourceStream("RadioSchema.xml"))
            {
                this.schema.Load(stream);
            }
        }

        /// <summary>
        /// The one instance.
        /// </summary>
        public static RadioData_Operations SingleInstance
        {
            get
            {
                return singleInstance;
            }
        }

        /// <summary>
        /// Builds the document from the schema's defaults, then applies the configuration's data,
        /// then the codeplug's; the document takes the codeplug's version.
        /// </summary>
        public IBLDocument GetFullFilledDocument(Configuration config, KeyValuePair<Radio, Codeplug> EMRadio)
        {
            BLDocument doc = new BLDocument(this.schema.DocumentElement, EMRadio.Value.CodeplugVersion);
            this.ApplyData(doc, config.Data);
            this.ApplyData(doc, EMRadio.Value.Data);
            return doc;
        }

        /// <summary>
        /// A new pair with the same radio and a copy of the codeplug, of the same class and with
        /// every property, at the schema's version; the data is keyed by names, so it is copied as
        /// it is.
        /// </summary>
        public KeyValuePair<Radio, Codeplug> GenerateNewEMRadioByAnotherRadio(KeyValuePair<Radio, Codeplug> EMRadio)
        {
            Codeplug source = EMRadio.Value;
            Codeplug target = (Codeplug)Activator.CreateInstance(source.GetType());
            foreach (PropertyInfo property in source.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                property.SetValue(target, property.GetValue(source));
            }

            target.CodeplugVersion = this.schema.DocumentElement.GetAttribute("Version");
            return new KeyValuePair<Radio, Codeplug>(EMRadio.Key, target);
        }

        /// <summary>
        /// Applies codeplug data text; null or empty text applies nothing.
        /// </summary>
        private void ApplyData(INode root, string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(data);
            this.ApplyRecSets(root, xml.DocumentElement);
        }

        /// <summary>
        /// Each RecSet element replaces the records of the parent's set of that name with its
        /// Record elements: a default record each, with the UUID, fields and nested sets the
        /// element gives.
        /// </summary>
        private void ApplyRecSets(INode parent, XmlElement element)
        {
            foreach (XmlElement recSetData in element.SelectNodes("RecSet"))
            {
                string name = recSetData.GetAttribute("Name");
                IRecSet recSet = parent.GetChild(name) as IRecSet;
                if (recSet == null)
                {
                    throw new XmlException("Unknown record set in codeplug data: " + name);
                }

                recSet.DelRecords(recSet);
                foreach (XmlElement recordData in recSetData.SelectNodes("Record"))
                {
                    Record record = (Record)recSet.AppendRecordWiChildSet();
                    if (recordData.HasAttribute("UUID"))
                    {
                        record.UUID = recordData.GetAttribute("UUID");
                    }

                    foreach (XmlElement fieldData in recordData.SelectNodes("Field"))
                    {
                        string id = fieldData.GetAttribute("ID");
                        Field field = record.GetField(id) as Field;
                        if (field == null)
                        {
                            throw new XmlException("Unknown field in codeplug data: " + id);
                        }

                        field.SetFieldValue(fieldData.InnerText);
                        field.TieredOut = fieldData.GetAttribute("TieredOut") == "true";
                        field.Applicable = fieldData.GetAttribute("Applicable") != "false";
                    }

                    this.ApplyRecSets(record, recordData);
                }
            }
        }
    }
}
