/*
 * Declares the operations that ASTROOperationsFactory hands out; several return extra results
 * through out or ref parameters as well as their return value, so callers must supply variables
 * for them.
 */
using Pritatro.CommonCPS.Server.EntityModel;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using System.Collections.Generic;
using System.Collections.Specialized;
using BL.Core.Interface;

namespace ASTRO.ConfigurationEditor.SpecialOperations
{
    public interface IASTROSpecialOperations
    {
        string ExportDVRSXML(Configuration config, KeyValuePair<Radio, Codeplug> EMRadio, Pritatro.CommonCPS.Server.CommonDBConstants.ProductFamily productFamily);
        bool IsConventionalOnly(string ModelNumber, string FlashCode);
        /// <summary>
        /// Returns nothing, so any outcome text comes back only through message, which the caller
        /// reads after the call.
        /// </summary>
        void ImportFromConsole(IBLDocument doc, ProductFamily productFamily, NameValueCollection collection, bool ckDeleteExtra, string currentSystemId, string currentWacnId, bool astro25, bool typeII, string nameSelection, string WacnidDecValue, string SystemidDecValue, out string message);
        /// <summary>
        /// isTypeII and isAstro25 are passed by ref, so an implementation can overwrite the
        /// caller's flags as well as returning the list.
        /// </summary>
        IList<APXSystemInfoSummary> GetTrunkingSystemInfo(IBLDocument doc, ref bool isTypeII, ref bool isAstro25);
        bool CanAddFNESetInSetModeWithInputData(string setName, int coverageType, int systemID, int homeWACNID, bool allowSoftwareKey);
        bool CanAddFNESetInConfigurationModeWithInputData(IRecSet recSet, int coverageType, int systemID, int homeWACNID, bool allowSoftwareKey);
        /// <summary>
        /// The bool result comes with explanatory text in msg.
        /// </summary>
        bool CheckASKRuleWhenScheduleWriteJob(KeyValuePair<APXRadio, Codeplug> emRadioPair, out string msg);
        bool CheckWhetherSystemKeyLoaded4SelectedRecord(IRecord record);
        bool CheckWhetherSystemKeyLoaded4SelectedRecord_FromDBValue(string fneType, string allowLegacySoftwareKey, string coverageType, string systemID, string homeWACNID);
        OptionsCollection Get_ASTRO_OptionsCollection(string modelNumber, string flashCode);
        KeyValuePair<Radio, Codeplug> UpgradeCodeplugVersion(KeyValuePair<Radio, Codeplug> EMRadio);
        List<BLFeatureOption> CaculateExtendedFeatrues(IBLDocument doc);
        /// <summary>
        /// Besides the bool, errorCode is always assigned on a normal return, as C# requires for
        /// out parameters.
        /// </summary>
        bool CanApplyConfiguration(string srcModelNumber, string srcFlashcode, HOption[] srcAvailablePCI, string tgtModelNumber, string tgtPurchasedFlashcode, HOption[] tgtAvailablePCI, int pid, out int errorCode);
    }
}
