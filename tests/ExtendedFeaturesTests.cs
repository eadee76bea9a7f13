/*
 * Tests two Operations calls: extended-feature calculation and codeplug version upgrade. The
 * Features helper builds a document from three record sets (model number; flashcode plus a
 * key-enable flag; a hardware-enable flag) and passes it to Operations.CaculateExtendedFeatrues.
 * It then turns each result into one "name status mismatch" string, so a test can compare the
 * whole list in one assertion. The upgrade test wraps a codeplug in a radio pair and compares the
 * returned pair with the source.
 */
using System.Collections.Generic;
using System.Linq;
using ASTRO.RadioFeatures.Caculate.CaculateResult;
using ASTRO.Utility;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.EntityModel;
using Xunit;
using static ASTRO.ConfigurationEditor.SpecialOperations.Tests.Codeplugs;

namespace ASTRO.ConfigurationEditor.SpecialOperations.Tests
{
    public class ExtendedFeaturesTests
    {
        private static string[] Features(string flashcode, string dvrsEnabled, string modelNumber = "H98KGF9PW6AN")
        {
            List<BLFeatureOption> features = Operations.CaculateExtendedFeatrues(Load(Set("VirtualRadioModel", Rec(null, F("RadInfoGeneralModelNumber_A8539", modelNumber)))
                + Set("VirtualRadioOptions", Rec(null, F("RadInfoFLASHportFLASHcode_A8132", flashcode), F("RadInfoLabtoolQA01648ASKEnable_A37150", "true")))
                + Set("DVRSWide", Rec(null, F("RadErgoWideDigitalVehicularRepeaterSystemDVRSHardwareEnable_A7911", dvrsEnabled)))));
            // A null result stays null rather than becoming an empty array, so tests can use
            // Assert.Null for inputs that yield no list.
            return features == null ? null : features.Select(f => f.FeatureName + " " + f.FeatureStatus + " " + f.IsMismatchNeedFix).ToArray();
        }

        [Fact]
        public void ExtendedFeaturesCompareOptionsWithTheCodeplug()
        {
            // Flashcode "1400" with the hardware flag on yields three entries, and only ASK is
            // marked for fixing. "1002" with the flag off yields a single DVRS entry.
            Assert.Equal(new[] { "DVRS OK False", "ASK NotAvailableSelected True", "Display And Keypad NotAvailableNotSelected False" }, Features("1400", "true"));
            Assert.Equal(new[] { "DVRS WarningUnselected False" }, Features("1002", "false"));
            // An empty flashcode, and on the next line an empty model number, each make the
            // calculation return null.
            Assert.Null(Features("", "true"));
            Assert.Null(Features("1400", "true", ""));
        }

        [Fact]
        public void UpgradeCopiesTheCodeplugAtTheSchemasVersion()
        {
            IList<APXRadioSystem> systems = new List<APXRadioSystem>() { new APXRadioSystem() { SystemId = 5 } };
            APXCodeplug source = new APXCodeplug() { CodeplugVersion = "R12.00.00", CFS = "<cfs/>", AskRequired = true, APXRadioSystems = systems,
                Data = "<Codeplug>" + Set("Zones", Rec(null, F("ZnChanCfgZoneZoneName_A9724", "North"))) + "</Codeplug>" };
            KeyValuePair<Radio, Codeplug> radio = new KeyValuePair<Radio, Codeplug>(new APXRadio(), source);

            // Upgrade returns a new codeplug object, while the radio side of the pair is passed
            // through as the same instance.
            KeyValuePair<Radio, Codeplug> upgraded = Operations.UpgradeCodeplugVersion(radio);

            APXCodeplug target = Assert.IsType<APXCodeplug>(upgraded.Value);
            Assert.NotSame(source, target);
            Assert.Same(radio.Key, upgraded.Key);
            // Only the version changes on the copy. The source keeps "R12.00.00", and Data, CFS,
            // AskRequired and the systems list carry over unchanged.
            Assert.Equal("R13.02.00", target.CodeplugVersion);
            Assert.Equal("R12.00.00", source.CodeplugVersion);
            Assert.Equal(new object[] { source.Data, "<cfs/>", true, systems }, new object[] { target.Data, target.CFS, target.AskRequired, target.APXRadioSystems });
            // Loading the upgraded pair back into a document shows that the carried Data still
            // parses with the new version and keeps the zone name.
            IBLDocument doc = RadioData_Operations.SingleInstance.GetFullFilledDocument(new Configuration(), upgraded);
            Assert.Equal("North", Value(doc.Root.GetRecSetOfTopLevel("Zones")[0], "ZnChanCfgZoneZoneName_A9724"));
        }
    }
}
