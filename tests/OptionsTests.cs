/*
 * Tests Operations queries keyed by model number and flashcode strings: conventional-only
 * detection, decoding a flashcode into option tags, listing trunking systems from a codeplug, and
 * CanApplyConfiguration. CanApplyConfiguration decides whether a source configuration may go onto
 * a target and returns a numeric refusal code through an out parameter. Each theory row pairs
 * inputs with an expected code and asserts that the result is allowed exactly when that code is 0.
 * The TrunkingSystems builder reuses one codeplug shape, so two runs differ only in flashcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pritatro.CommonCPS.Server.EntityModel;
using Xunit;
using static ASTRO.ConfigurationEditor.SpecialOperations.Tests.Codeplugs;

namespace ASTRO.ConfigurationEditor.SpecialOperations.Tests
{
    public class OptionsTests
    {
        private const string Portable = "H98KGF9PW6AN";
        private const string Mobile = "M25URS9PW1AN";

        [Fact]
        public void ConventionalOnlyMeansNeitherSmartZoneNorSmartNet()
        {
            Assert.False(Operations.IsConventionalOnly(Portable, "4"));
            Assert.False(Operations.IsConventionalOnly(Mobile, "8"));
            Assert.True(Operations.IsConventionalOnly(Portable, "3"));
            // An empty model number gives false even with the flashcode "3" that makes the
            // portable conventional-only.
            Assert.False(Operations.IsConventionalOnly("", "3"));
        }

        [Fact]
        public void OptionsAreDecodedByTheModelsType()
        {
            // Turns each option into "ID:tag" in collection order, so ordering is part of what is
            // compared.
            Func<OptionsCollection, string[]> tags = options => options.Select(o => o.OptionID + ":" + o.OptionTag).ToArray();

            // The same flashcode "4014" gives the same option IDs for both models, but different
            // tags.
            Assert.Equal(new[] { "36:H38", "54:Q361", "81:QA05101" }, tags(Operations.Get_ASTRO_OptionsCollection(Portable, "4014")));
            Assert.Equal(new[] { "36:G51", "54:G361", "81:GA05101" }, tags(Operations.Get_ASTRO_OptionsCollection(Mobile, "4014")));
            // A flashcode that fails to parse, such as "4G", throws FormatException rather than
            // returning an empty collection.
            Assert.Throws<FormatException>(() => Operations.Get_ASTRO_OptionsCollection(Portable, "4G"));
        }

        /// <summary>
        /// Builds three ASTRO 25 systems, where "Spare" has no FNE link, and two Type II systems,
        /// where "Old" has none. FNE records are linked by key, and the Type II FNE has no WACN
        /// field.
        /// </summary>
        private static string TrunkingSystems(string flashcode)
        {
            return Identity(Portable, flashcode)
                + Set("ASTRO25TrunkingSystem",
                    Rec(null, F("TrkSysGeneralKeyofTrunkingSystem_A12658", "Metro"), F("TrkSysFixedNetworkEquipment_42165", "fne1")),
                    Rec(null, F("TrkSysGeneralKeyofTrunkingSystem_A12658", "State"), F("TrkSysFixedNetworkEquipment_42165", "fne2")),
                    Rec(null, F("TrkSysGeneralKeyofTrunkingSystem_A12658", "Spare")))
                + Set("ASTRO25FixedNetworkEquipment",
                    Rec("fne1", F("TrkSysGeneralSystemID_A9239", 291), F("TrkSysGeneralHomeWACNID_A8205", 4660)),
                    Rec("fne2", F("TrkSysGeneralSystemID_A9239", 2), F("TrkSysGeneralHomeWACNID_A8205", 5)))
                + Set("CommonTypeIITrunkingSystem", Rec(null, F("TrkSysGeneralKeyofTrunkingSystem_A12658", "Legacy"), F("TrkSysFixedNetworkEquipment_42165", "t2")), Rec(null, F("TrkSysGeneralKeyofTrunkingSystem_A12658", "Old")))
                + Set("CommonTypeIIFixedNetworkEquipment", Rec("t2", F("TrkSysGeneralSystemID_A9239", 33)));
        }

        [Fact]
        public void TrunkingSystemsAreListedWithTheirFNEIDs()
        {
            // Both flags are passed by ref and set by the call.
            bool isTypeII = false;
            bool isAstro25 = false;

            IList<APXSystemInfoSummary> systems = Operations.GetTrunkingSystemInfo(Load(TrunkingSystems("10")), ref isTypeII, ref isAstro25);

            Assert.True(isTypeII);
            Assert.True(isAstro25);
            // A system without an FNE reports ID 0 and WACN 0. ASTRO 25 systems come first with
            // subtype 1, then Type II systems with subtype 2.
            Assert.Equal(new[] { "Metro 291 4660 1 1", "State 2 5 1 1", "Spare 0 0 1 1", "Legacy 33 0 1 2", "Old 0 0 1 2" },
                systems.Select(s => string.Join(" ", s.SystemName, s.SystemId, s.HomeWacnId, s.SystemType, s.SystemSubType)));

            // The systems are the same and only the flashcode changes to "20", yet both flags come
            // back false. The flags therefore depend on the flashcode, not only on which systems
            // exist.
            Operations.GetTrunkingSystemInfo(Load(TrunkingSystems("20")), ref isTypeII, ref isAstro25);
            Assert.False(isTypeII);
            Assert.False(isAstro25);
        }

        [Fact]
        public void MatchingConfigurationCanBeApplied()
        {
            HOption[] pci = new[] { new HOption() { OptionID = 1, OptionTag = "H553" } };

            // Identical model, flashcode and PCI options on both sides, with pid 8, is allowed
            // with code 0.
            Assert.True(Operations.CanApplyConfiguration(Portable, "6014", pci, Portable, "6014", pci, 8, out int errorCode));
            Assert.Equal(0, errorCode);
        }

        [Theory]
        [InlineData("4000", "80000", 2381)]
        [InlineData("4000", "82000", 0)]
        [InlineData("40", "0", 2382)]
        [InlineData("0", "100", 2384)]
        [InlineData("100", "0", 0)]
        [InlineData("0", "800", 2385)]
        [InlineData("4", "0", 2386)]
        [InlineData("4", "C", 2387)]
        [InlineData("8", "4", 0)]
        [InlineData("200", "0", 2388)]
        [InlineData("0", "400", 2389)]
        public void FlashcodeRulesRefuseWithTheirCode(string srcFlashcode, string tgtFlashcode, int expectedCode)
        {
            // Empty option lists and pid 1 leave the two flashcodes as the only difference between
            // rows.
            bool allowed = Operations.CanApplyConfiguration(Portable, srcFlashcode, new HOption[0], Portable, tgtFlashcode, new HOption[0], 1, out int errorCode);

            Assert.Equal(expectedCode == 0, allowed);
            Assert.Equal(expectedCode, errorCode);
        }

        [Theory]
        [InlineData("H553", "", 8, 2390)]
        [InlineData("", "QA05751", 8, 2393)]
        [InlineData("GA01033", "", 8, 2394)]
        [InlineData("", "GA01033", 8, 0)]
        [InlineData("H17", "QA03055", 8, 2396)]
        [InlineData("H17", "QA03055", 7, 0)]
        public void PCITagRulesRefuseWithTheirCode(string srcTag, string tgtTag, int pid, int expectedCode)
        {
            // An empty tag stands for an empty option list, so each row puts a tag on just one
            // side or on both.
            Func<string, HOption[]> pci = tag => tag == "" ? new HOption[0] : new[] { new HOption() { OptionTag = tag } };

            // Direction and pid both matter. GA01033 is refused on the source but allowed on the
            // target, and the H17/QA03055 pair is refused at pid 8 but allowed at pid 7.
            bool allowed = Operations.CanApplyConfiguration(Portable, "4", pci(srcTag), Portable, "4", pci(tgtTag), pid, out int errorCode);

            Assert.Equal(expectedCode == 0, allowed);
            Assert.Equal(expectedCode, errorCode);
        }

        [Fact]
        public void EmptyModelNumberCannotBeAppliedWithoutACode()
        {
            // An empty source model is refused, yet errorCode stays 0, so a zero code alone does
            // not mean the configuration may be applied.
            Assert.False(Operations.CanApplyConfiguration("", "4", new HOption[0], Portable, "4", new HOption[0], 8, out int errorCode));
            Assert.Equal(0, errorCode);
        }
    }
}
