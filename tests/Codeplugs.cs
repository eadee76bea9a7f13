/*
 * Builds codeplug XML from small helpers and hands it to the operations under test. Set, Rec and F
 * nest into RecSet, Record and Field elements, and Identity adds the two identity sets. Radio
 * wraps the text in a Codeplug root with a version, paired with an APX radio. Load passes that
 * pair with an empty Configuration to get the filled document, and Value reads a field of a loaded
 * record back as text.
 */
using System.Collections.Generic;
using ASTRO.ConfigurationEditor.SpecialOperations;
using ASTRO.Utility;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.EntityModel;

namespace ASTRO.ConfigurationEditor.SpecialOperations.Tests
{
    /// <summary>
    /// Loads the small codeplugs the tests hold, as the library loads a radio's codeplug.
    /// </summary>
    internal static class Codeplugs
    {
        internal static IASTROSpecialOperations Operations
        {
            get
            {
                return ASTROOperationsFactory.GetASTROOperationsInstance();
            }
        }

        /// <summary>
        /// The version defaults to R13.02.00; the export tests pass R12.00.00 to see a field drop
        /// out.
        /// </summary>
        internal static KeyValuePair<Radio, Codeplug> Radio(string data, string version = "R13.02.00")
        {
            return new KeyValuePair<Radio, Codeplug>(new APXRadio(), new APXCodeplug() { CodeplugVersion = version, Data = "<Codeplug>" + data + "</Codeplug>" });
        }

        internal static IBLDocument Load(string data, string version = "R13.02.00")
        {
            return RadioData_Operations.SingleInstance.GetFullFilledDocument(new Configuration(), Radio(data, version));
        }

        /// <summary>
        /// Codeplug data of a set and its records, e.g. Set("Zones", Rec("z1", F("ZnChanCfgZoneZoneName_A9724", "North"))).
        /// </summary>
        internal static string Set(string name, params string[] records)
        {
            return "<RecSet Name=\"" + name + "\">" + string.Concat(records) + "</RecSet>";
        }

        /// <summary>
        /// A null uuid leaves out the UUID attribute, for records that no reference points at;
        /// Rec("cnvPer2") gives &lt;Record UUID="cnvPer2"&gt;&lt;/Record&gt;.
        /// </summary>
        internal static string Rec(string uuid, params string[] content)
        {
            return "<Record" + (uuid == null ? "" : " UUID=\"" + uuid + "\"") + ">" + string.Concat(content) + "</Record>";
        }

        internal static string F(string id, object value)
        {
            return "<Field ID=\"" + id + "\">" + value + "</Field>";
        }

        internal static string Identity(string modelNumber, string flashcode)
        {
            return Set("VirtualRadioModel", Rec(null, F("RadInfoGeneralModelNumber_A8539", modelNumber)))
                + Set("VirtualRadioOptions", Rec(null, F("RadInfoFLASHportFLASHcode_A8132", flashcode)));
        }

        internal static string Value(IRecord record, string id)
        {
            IField field = record.GetField(id);
            // Picks the reader by the field's kind; a field that is neither a string nor an
            // integer field is cast to a reference field.
            return field is IStrField ? ((IStrField)field).Value : field is IIntegerField ? ((IIntegerField)field).Value.ToString() : ((IRefField)field).Value;
        }
    }
}
