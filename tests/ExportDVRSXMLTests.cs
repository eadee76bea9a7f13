/*
 * Checks the DVRS export end to end. DvrsCodeplug writes one codeplug with a zone of three
 * channels and the records their references lead to, Export runs ExportDVRSXML on it and parses
 * the returned text, and Sections turns each Section element into a map from field name to text.
 * The tests compare those maps and the field hash, the effect of version, frequencies and
 * flashcode on the fields, and the CommonException thrown when export is refused or fails.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Text;
using System.Xml;
using Pritatro.Common.CustomException;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;
using Xunit;
using static ASTRO.ConfigurationEditor.SpecialOperations.Tests.Codeplugs;

namespace ASTRO.ConfigurationEditor.SpecialOperations.Tests
{
    public class ExportDVRSXMLTests
    {
        /// <summary>
        /// One zone: a conventional and an ASTRO 25 trunked channel with a DVRS profile, then a
        /// conventional channel whose personality has none.
        /// </summary>
        private static string DvrsCodeplug(string dvrsEnabled = "true", string txFrequency = "158.97", string thirdPersonality = "cnvPer2")
        {
            // References form chains whose end values the tests expect in the export: Metro goes
            // through trkPer1 to system1, fne1, tgList1, tg1 and emer1, and Fire goes through
            // cnvPer1 to dvrs1 and through cnvChan1 to astroTg1. The third channel shares
            // cnvChan1, but its personality, cnvPer2 by default, has no DVRS profile.
            return Identity("H98KGF9PW6AN", "25010")
                + Set("DVRSWide", Rec(null, F("RadErgoWideDigitalVehicularRepeaterSystemDVRSHardwareEnable_A7911", dvrsEnabled)))
                + Set("Zones", Rec(null, F("ZnChanCfgZoneZoneName_A9724", "North"), Set("Channel",
                    Rec(null, F("ZnChanCfgChannelsChannelName_A7659", "Fire"), F("ZnChanCfgChannelsPersonality_A8698", "cnvPer1"), F("ZnChanCfgChannelsConventionalChannelReference_A20560", "cnvChan1")),
                    Rec(null, F("ZnChanCfgChannelsChannelName_A7659", "Metro"), F("ZnChanCfgChannelsChannelType_A22241", "ID_TRK"), F("ZnChanCfgChannelsPersonality_A8698", "trkPer1"), F("ZnChanCfgChannelsTalkgroup_A9276", "tgList1")),
                    Rec(null, F("ZnChanCfgChannelsPersonality_A8698", thirdPersonality), F("ZnChanCfgChannelsConventionalChannelReference_A20560", "cnvChan1")))))
                + Set("ConventionalPersonality", Rec("cnvPer1", F("CnvPerFeaturesDVRSProf_A41794", "dvrs1")), Rec("cnvPer2"))
                + Set("ConventionalChannel", Rec("cnvChan1", F("CnvPerConventionalChannelOptionsRxFrequency_A8911", "155.475"),
                    F("CnvPerConventionalChannelOptionsTxFrequency_A9414", txFrequency), F("CnvPerConventionalChannelOptionsASTROTalkgroupID_A9281", "astroTg1")))
                + Set("ASTROTalkgroupList", Rec("astroTg1", F("AstTlkgrpLstTalkgroupListTalkgroupID_A9282", 100)))
                + Set("DVRSProfile", Rec("dvrs1", F("DVRSProfGeneralOutSysRepLocalMode_A41804", "true")))
                + Set("ASTRO25TrunkingPersonality", Rec("trkPer1", F("TrkPerFeaturesDVRSProf_A41796", "dvrs1"), F("TrkPerGeneralSystem_A9237", "system1"), F("TrkPerLabtoolTrunkingEmergencyProfileCompositeItemID_A19980", "emer1")))
                + Set("TrunkingEmergencyProfile", Rec("emer1", F("TrkEmerProfGeneralEmergencyTalkback_A9268", "ID_REVERT"), F("TrkEmerProfGeneralTalkgroup_A8969", 4661)))
                + Set("TalkgroupList", Rec("tgList1", F("TrkPerTalkgroup_42163", "tg1")))
                + Set("Talkgroup", Rec("tg1", F("TrkPerTalkgroupTalkgroup_A9274", 4660)))
                + Set("ASTRO25TrunkingSystem", Rec("system1", F("TrkSysFixedNetworkEquipment_42165", "fne1")))
                + Set("ASTRO25FixedNetworkEquipment", Rec("fne1", F("TrkSysASTRO25DefaultRCMAddress_A7813", 255), Set("ASTRO25FNEChannelID",
                    Rec(null, F("TrkSysASTRO25ChannelIDIdentifierEnable_A8222", "true"), F("TrkSysASTRO25ChannelIDBaseFrequencyMHz_A7546", "851.00625")))));
        }

        private static XmlDocument Export(string data, string version = "R13.02.00")
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Operations.ExportDVRSXML(new Configuration(), Radio(data, version), ProductFamily.ASTROAPX));
            return xml;
        }

        private static List<Dictionary<string, string>> Sections(XmlDocument xml)
        {
            // Cast<XmlElement> expects only element children in a section, and ToDictionary throws
            // if a section repeats a field name.
            return xml.SelectNodes("//Section").Cast<XmlNode>()
                .Select(s => s.ChildNodes.Cast<XmlElement>().ToDictionary(f => f.GetAttribute("Name"), f => f.InnerText)).ToList();
        }

        [Fact]
        public void ExportWritesTheDVRSChannelsAndTheirHash()
        {
            XmlDocument xml = Export(DvrsCodeplug());

            List<Dictionary<string, string>> sections = Sections(xml);
            // Four sections are expected: the language, the zone, then one each for Fire and
            // Metro; the third channel adds none.
            Assert.Equal(4, sections.Count);
            Assert.Equal("English", sections[0]["Radio Display Language"]);
            Assert.Equal(new[] { "North", "1" }, new[] { sections[1]["Zone Name"], sections[1]["Zone Number"] });
            // Fire's talkgroup 100 comes out in hexadecimal as 0064, and its 155.475 and 158.97
            // MHz frequencies give VHF.
            Assert.Equal(new[] { "1", "Conventional", "0064", "VHF", "True" },
                new[] { "Channel Number", "Channel Type", "Talkgroup ID", "Frequency Band", "Outbound System Repeat in Local Mode" }.Select(n => sections[2][n]));
            // For Metro, talkgroup 4660 is expected as 1234, emergency talkgroup 4661 as 1235, RCM
            // address 255 as 0000FF and the 851.00625 MHz base frequency as band 800.
            Assert.Equal(new[] { "2", "Trunked", "ASTRO 25", "0000FF", "1234", "1235", "800", "True" },
                new[] { "Channel Number", "Channel Type", "System Info\\Protocol Type", "Default RCM ID", "Talkgroup ID", "Emergency Talkback Revert\\Talkgroup ID", "Frequency Band", "Outbound System Repeat in Local Mode" }.Select(n => sections[3][n]));
            Assert.Equal("en", xml.SelectSingleNode("//Language").InnerText);

            // The test empties the hash, Language and LastModifiedDateTime fields, writes the
            // document out and takes the CRC-32 of its UTF-8 bytes as eight upper-case hex digits,
            // so the exported hash must cover the document with those three fields empty.
            XmlNode hash = xml.SelectSingleNode("//Field[@Name='DVRS Field Hash']");
            string exportedHash = hash.InnerText;
            hash.InnerText = "";
            xml.SelectSingleNode("//Language").InnerText = "";
            xml.SelectSingleNode("//Field[@Name='LastModifiedDateTime']").InnerText = "";
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlTextWriter writer = new XmlTextWriter(text))
            {
                xml.WriteTo(writer);
            }

            Assert.Equal(Crc32.HashToUInt32(Encoding.UTF8.GetBytes(text.ToString())).ToString("X8"), exportedHash);
        }

        [Fact]
        public void VersionAndFrequenciesShapeTheFields()
        {
            // Under R12.00.00 no section carries the local-mode repeat field; with transmit at 860
            // MHz against receive at 155.475 MHz, Fire is expected as Multiband.
            Assert.DoesNotContain(Sections(Export(DvrsCodeplug(), "R12.00.00")), s => s.ContainsKey("Outbound System Repeat in Local Mode"));
            Assert.Equal("Multiband", Sections(Export(DvrsCodeplug(txFrequency: "860")))[2]["Frequency Band"]);
        }

        [Fact]
        public void TheSecondaryBandCountsOnlyWithTheDualBandOption()
        {
            // Receive and transmit both become 155.1 MHz, so only the flashcode differs between
            // the two exports: 80000 is expected to give Multiband and 82000 VHF.
            string data = DvrsCodeplug(txFrequency: "155.1").Replace("155.475", "155.1");
            Assert.Equal("Multiband", Sections(Export(data.Replace("25010", "80000")))[2]["Frequency Band"]);
            Assert.Equal("VHF", Sections(Export(data.Replace("25010", "82000")))[2]["Frequency Band"]);
        }

        [Fact]
        public void ExportIsRefusedOrFailsWithACommonException()
        {
            // A false DVRS hardware enable is refused with EXCEPTION_FROM_PREPROCESS_LOGIC and
            // this fixed message.
            CommonException disabled = Assert.Throws<CommonException>(() => Export(DvrsCodeplug(dvrsEnabled: "false")));
            Assert.Equal(CommonErrorCode.EXCEPTION_FROM_PREPROCESS_LOGIC, disabled.ErrorCode);
            Assert.Equal("DVRS/MSU data cannot be exported: DVRS is disabled in this codeplug.", disabled.Message);

            // An empty personality reference on the third channel makes the export fail, reported
            // as FileIOError.
            CommonException failed = Assert.Throws<CommonException>(() => Export(DvrsCodeplug(thirdPersonality: "")));
            Assert.Equal(CommonErrorCode.FileIOError, failed.ErrorCode);
        }
    }
}
