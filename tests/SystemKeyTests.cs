/*
 * Tests the system-key (ASK) checks in Operations, so every expected true below comes from a case
 * that needs no key. The FNE checks take a set name or record set, two IDs and a mode flag. The
 * write-job check reads options from a CFS string that WriteJob produces with XmlSerializer. The
 * record checks take either a live record from a loaded document or its stored field values as
 * strings.
 */
using System.Collections.Generic;
using System.IO;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;
using System.Xml.Serialization;
using Xunit;
using static ASTRO.ConfigurationEditor.SpecialOperations.Tests.Codeplugs;

namespace ASTRO.ConfigurationEditor.SpecialOperations.Tests
{
    /// <summary>
    /// No system key can be loaded here, so every check that needs one is refused.
    /// </summary>
    public class SystemKeyTests
    {
        [Fact]
        public void FNESetInSetModeNeedsIDOneWithoutAKey()
        {
            // The flag chooses which ID must be 1. With true, the third argument decides (1
            // passes, 5 fails); with false, the fourth decides (1 passes, 9 fails).
            Assert.True(Operations.CanAddFNESetInSetModeWithInputData("ASTRO25FixedNetworkEquipment", 0, 1, 9, true));
            Assert.False(Operations.CanAddFNESetInSetModeWithInputData("ASTRO25FixedNetworkEquipment", 0, 5, 1, true));
            Assert.True(Operations.CanAddFNESetInSetModeWithInputData("ASTRO25FixedNetworkEquipment", 1, 9, 1, false));
            Assert.False(Operations.CanAddFNESetInSetModeWithInputData("ASTRO25FixedNetworkEquipment", 1, 1, 9, false));
        }

        [Fact]
        public void FNESetInConfigurationModeNeedsIDOneWithoutAKey()
        {
            // Loads a document with both key-related flags set to "true" and takes its ASTRO 25
            // FNE set.
            IRecSet fnes = Load(Set("Radios", Rec(null, F("RadWideGeneralASKRequired_A37152", "true"))) + Set("VirtualRadioOptions", Rec(null, F("RadInfoLabtoolQA01648ASKEnable_A37150", "true"))))
                .Root.GetRecSetOfTopLevel("ASTRO25FixedNetworkEquipment");

            Assert.True(Operations.CanAddFNESetInConfigurationModeWithInputData(fnes, 0, 1, 9, true));
            // In configuration mode, the second argument counts as well: 0 passes but 1 fails with
            // the same other values.
            Assert.False(Operations.CanAddFNESetInConfigurationModeWithInputData(fnes, 1, 1, 9, true));
            // A document whose VirtualRadioOptions set has no record, given ID 5, is refused.
            Assert.False(Operations.CanAddFNESetInConfigurationModeWithInputData(Load(Set("VirtualRadioOptions")).Root.GetRecSetOfTopLevel("ASTRO25FixedNetworkEquipment"), 0, 5, 9, true));
        }

        /// <summary>
        /// Serializes a one-option OptionsCollection into the CFS string, so optionID alone chooses
        /// which option the check sees.
        /// </summary>
        private static KeyValuePair<APXRadio, Codeplug> WriteJob(int optionID, params APXRadioSystem[] systems)
        {
            StringWriter cfs = new StringWriter();
            new XmlSerializer(typeof(OptionsCollection)).Serialize(cfs, new OptionsCollection() { new HOption() { OptionID = optionID, OptionTag = "X" } });
            return new KeyValuePair<APXRadio, Codeplug>(new APXRadio(), new APXCodeplug() { CodeplugVersion = "R13.02.00", CFS = cfs.ToString(), APXRadioSystems = systems });
        }

        [Fact]
        public void WriteJobNeedsTheKeyOfEveryASKSystem()
        {
            APXRadioSystem astro25 = new APXRadioSystem() { SystemSubType = AstroSystemSubType.Astro25, CoverageType = 0, SystemId = 5 };
            APXRadioSystem conventional = new APXRadioSystem() { SystemSubType = AstroSystemSubType.Conventional, SystemId = 5 };
            APXRadioSystem askBitOff = new APXRadioSystem() { SystemSubType = AstroSystemSubType.TypeTwo, SystemId = 5, TrkSysFeaturesRadioInhibit_A8833 = false };
            APXRadioSystem systemOne = new APXRadioSystem() { SystemSubType = AstroSystemSubType.TypeTwo, SystemId = 1 };

            // Option 76 with an ASTRO 25 system of ID 5 passes and leaves the message empty.
            Assert.True(Operations.CheckASKRuleWhenScheduleWriteJob(WriteJob(76, astro25), out string msg));
            Assert.Equal(string.Empty, msg);
            // Conventional systems, Type II systems with radio inhibit off, and Type II systems
            // with ID 1 all pass under option 33.
            Assert.True(Operations.CheckASKRuleWhenScheduleWriteJob(WriteJob(33, conventional, askBitOff, systemOne), out msg));
            // The same ASTRO 25 system that passed under option 76 fails under option 32, so the
            // option in CFS decides whether its key is demanded.
            Assert.False(Operations.CheckASKRuleWhenScheduleWriteJob(WriteJob(32, systemOne, astro25), out msg));
            Assert.Equal("The radio's system key (ASK) settings do not match a trunking system of the configuration.", msg);
        }

        [Fact]
        public void SelectedRecordNeedsTheKeyOfItsSystem()
        {
            // The four systems are: FNE ID 1 with WACN 9; ID 5 only; ID 1 with WACN 1 and
            // intra-WACN roaming; and no FNE link at all.
            IBLDocument doc = Load(
                Set("ASTRO25TrunkingSystem",
                    Rec(null, F("TrkSysFixedNetworkEquipment_42165", "one")),
                    Rec(null, F("TrkSysFixedNetworkEquipment_42165", "five")),
                    Rec(null, F("TrkSysFixedNetworkEquipment_42165", "wacn")),
                    Rec(null))
                + Set("ASTRO25FixedNetworkEquipment",
                    Rec("one", F("TrkSysGeneralSystemID_A9239", 1), F("TrkSysGeneralHomeWACNID_A8205", 9)),
                    Rec("five", F("TrkSysGeneralSystemID_A9239", 5)),
                    Rec("wacn", F("TrkSysGeneralSystemID_A9239", 1), F("TrkSysGeneralHomeWACNID_A8205", 1), F("TrkSysGeneralCoverageType_A7782", "ID_INTRAWACNROAMING")))
                + Set("ASTRO25TrunkingPersonality", Rec(null)));
            IRecSet systems = doc.Root.GetRecSetOfTopLevel("ASTRO25TrunkingSystem");

            // A record outside the trunking sets, here a zone, passes.
            Assert.True(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord(doc.Root.GetRecSetOfTopLevel("Zones")[0]));
            // Only the first system passes. Another ID, intra-WACN roaming with WACN 1, or a
            // missing FNE each cause a refusal, and so does a personality record.
            Assert.True(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord(systems[0]));
            Assert.False(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord(systems[1]));
            Assert.False(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord(systems[2]));
            Assert.False(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord(systems[3]));
            Assert.False(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord(doc.Root.GetRecSetOfTopLevel("ASTRO25TrunkingPersonality")[0]));
        }

        [Fact]
        public void StoredValuesNeedTheKeyOfTheirSystem()
        {
            // Arguments are set name, key flag, coverage type, system ID and WACN, all as stored
            // strings. A conventional set passes whatever its values.
            Assert.True(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord_FromDBValue("ConventionalSystem", "", "", "12", ""));
            Assert.True(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord_FromDBValue("CommonTypeIIFixedNetworkEquipment", "true", "", "1", ""));
            // "TRUE" in capitals with intra-system roaming and ID 1 passes, so the flag's letter
            // case does not cause a refusal here.
            Assert.True(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord_FromDBValue("ASTRO25FixedNetworkEquipment", "TRUE", "ID_INTRASYSTEMROAMING", "1", "9"));
            // Intra-WACN roaming with WACN 1 is refused even with ID 1.
            Assert.False(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord_FromDBValue("ASTRO25FixedNetworkEquipment", "false", "ID_INTRAWACNROAMING", "1", "1"));
            // A system ID that is not a number, "12A", returns false rather than throwing.
            Assert.False(Operations.CheckWhetherSystemKeyLoaded4SelectedRecord_FromDBValue("CommonTypeIIFixedNetworkEquipment", "false", "", "12A", ""));
        }
    }
}
