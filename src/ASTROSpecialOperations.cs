/*
 * Runs operations on a codeplug document, a tree of named record sets and records under doc.Root:
 * DVRS/MSU XML export, extended-feature status, trunking system summaries, console call-list
 * import, system-key (ASK) checks, and a check on whether a configuration may go to a different
 * target radio. Only the import keeps state: ImportFromConsole zeroes three counters,
 * UpdateCallList drives the delete, add and update helpers that raise them, and
 * deferredNodeToDelete carries one empty contact from the delete pass to the add pass.
 * CanApplyConfiguration chains private Allow* checks over one FlashcodeTable and stops at the
 * first failure.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Globalization;
using BL.Core.Interface;
using BL.Operations;
using ASTRO.Utility;
using Pritatro.CommonCPS.Server.EntityModel;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.ResourceRepository;
using Pritatro.Common.CustomException;
using ASTRO.RadioFeatures.Utility;
using ASTRO.RadioFeatures.Caculate.CaculateResult;
using RFResourceRepository;
using ASTRO.RadioFeatures.Consts;
using ASK.Interface;
using CommonASK;
using ASTRO.RadioFeatures.Constraints.ASKControl;
using ASTRO.ModelTiering.Special;

namespace ASTRO.ConfigurationEditor.SpecialOperations
{
    /// <summary>
    /// The import counters and deferredNodeToDelete are instance fields, so the totals reported by
    /// ImportFromConsole cover whatever ran on this instance since its last reset; two imports
    /// running on one instance at the same time would share them.
    /// </summary>
    class ASTROSpecialOperations : IASTROSpecialOperations
    {
        /// <summary>
        /// The option package to truncate transmit power, APX QA02006
        /// </summary>
        static private readonly string OptionXE = "QA02006";

        /// <summary>
        /// The option package of motorcycle, APX G138 
        /// </summary>
        static private readonly string OptionMotorcycle = "G138";

        /// <summary>
        /// The option package of LI radio, APX QA02751 
        /// </summary>
        static private readonly string OptionAPXLiRadio = "QA02751";

        /// <summary>
        /// The option of SmartZone P25, APX H38 
        /// </summary>
        static private readonly string OptionSmartZoneP = "H38";

        /// <summary>
        /// The option of SmartZone P25, APX G51
        /// </summary>
        static private readonly string OptionSmartZoneM = "G51";

        /// <summary>
        /// The option of SmartNet P25, APX H37
        /// </summary>
        static private readonly string OptionSmartNetP = "H37";

        /// <summary>
        /// The option of SmartNet P25, APX G50
        /// </summary>
        static private readonly string OptionSmartNetM = "G50";

        /// <summary>
        /// The option of BPuma SOLNEREL Emergency, APX G857
        /// </summary>
        static private readonly string OptionSOLNERELEmergency = "G857";

        /// <summary>
        /// The option of Decriptic P1 Display and Keypad, APX QA00577
        /// </summary>
        static private readonly string OptionDisplayAndKeypad = "QA00577";

        /// <summary>
        /// The option of D607 P25 Common Air Protocol(CAP), QA03768
        /// </summary>
        static private readonly string OptionP25CommonAir = "QA03768";

        /// <summary>
        /// Holds an empty contact that DeleteExtraCallIDs could not remove because the Contact set
        /// was at its minimum size. It stays set until DeleteEmptyContact runs for any contact,
        /// which resets it to null, so UpdateCallList checks it for null before acting on it.
        /// </summary>
        private IRecord deferredNodeToDelete = null;

        /// <summary>
        /// Count of contacts created by AddContactFromAliasList during one import;
        /// ImportFromConsole zeroes it before the import and reports it afterward.
        /// </summary>
        private int NumOfContactAdded = 0;
        /// <summary>
        /// Count of contacts removed by DeleteEmptyContact, whether during the delete pass or
        /// through the deferred deletion in UpdateCallList.
        /// </summary>
        private int NumOfContactDeleted = 0;
        /// <summary>
        /// Raised by DeleteExtraCallIDs when a contact lost some call-ID entries but kept other
        /// child records, and once per call of UpdateTrkAstroCallID or UpdateTrkT2CallID.
        /// </summary>
        private int NumOfContactUpdated = 0;

        /// <summary>
        /// Export DVRS/MSU XML Data
        /// </summary>
        /// <param name="config"></param>
        /// <param name="EMRadio"></param>
        /// <param name="productFamily"></param>
        /// <returns></returns>
        public string ExportDVRSXML(Configuration config,
            KeyValuePair<Radio, Codeplug> EMRadio, ProductFamily productFamily)
        {
            // Builds the complete document from the configuration and the radio/codeplug pair;
            // every read below, including the DVRS flag, comes from this document rather than from
            // config directly.
            IBLDocument doc = RadioData_Operations.SingleInstance.GetFullFilledDocument(config, EMRadio);

            IRecSet dvrsWideNode = doc.Root.GetRecSetOfTopLevel(RadioFeatures.Consts.Names.DVRSWide);
            // Only the first record of the DVRSWide top-level set is read; its boolean
            // hardware-enable field decides whether the export may go on.
            bool dvrsIsSupport = (dvrsWideNode[0].GetField("RadErgoWideDigitalVehicularRepeaterSystemDVRSHardwareEnable_A7911") as IBoolField).Value;
            if (dvrsIsSupport == false)
            {
                // A disabled flag ends the export with a CommonException carrying the
                // preprocess-logic error code and the resource message, so no XML is built.
                throw new CommonException(Pritatro.Common.CustomException.CommonErrorCode.EXCEPTION_FROM_PREPROCESS_LOGIC, Resources.Export_DVRS_MSU_Data_Failed_DVRS_Disabled);
            }

            DvrsMsuDataSync dvrsXMLCreator = new DvrsMsuDataSync();

            // The document must be built before its XML is read.
            dvrsXMLCreator.Build(doc);

            return dvrsXMLCreator.ConvertXmlToString();
        }

        /// <summary>
        /// To calculate extended features.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public List<BLFeatureOption> CaculateExtendedFeatrues(IBLDocument doc)
        {
            // Collects one BLFeatureOption per reported PCI entry that passes the filter below;
            // AddRadioExtendedFeature may still drop entries whose state maps to no status.
            List<BLFeatureOption> featureLst = new List<BLFeatureOption>();

            // Each tuple carries a feature name (Item1), an availability flag (Item2), a nullable
            // used flag (Item3) and a flag (Item4) that, when true, lets the entry skip the filter
            // below.
            var pciMack = RadioFeatures.Utility.PCIMack.EnumPCIsStatus(doc);

            if (pciMack == null)
            {
                // A null status list yields null rather than an empty list, so callers must tell
                // the two apart.
                return null;
            }

            foreach (var pci in pciMack)
            {
                // With Item4 false, only entries that are not available (Item2 false) yet used
                // (Item3 true) continue. Example: (false, true) passes, while (true, true),
                // (false, null) and (false, false) are skipped. Entries that pass here map to
                // NotAvailableSelected.
                if (!pci.Item4)
                {
                    if (pci.Item2 == true || pci.Item3 != true)
                    {
                        continue;
                    }
                }

                // With Item4 true every entry reaches here; AddRadioExtendedFeature adds nothing
                // when Item2 is false and Item3 is null or false.
                this.AddRadioExtendedFeature(pci.Item1, pci.Item2, pci.Item3, featureLst);
            }

            return featureLst;
        }
         
        /// <summary>
        /// Get Trunk System Information From Master db
        /// </summary>
        /// <param name="doc"></param>
        public IList<APXSystemInfoSummary> GetTrunkingSystemInfo(IBLDocument doc, ref bool isTypeII, ref bool isAstro25)
        {
            // Both flags are filled from the radio's decoded options before the lists are built,
            // but they do not limit which systems are summarized: both trunking loops below run
            // regardless.
            isTypeII = IsTypeII(doc);
            isAstro25 = IsAstro25(doc);
            IList<APXSystemInfoSummary> ret = new List<APXSystemInfoSummary>();
            IIntegerField systemIdField = null;
            IIntegerField wacnIdField = null;
            APXSystemInfoSummary item = null;

            
                // Each ASTRO 25 system is paired with its FNE record by matching the FNE reference
                // to the record UUID. The system ID and home WACN ID come from that FNE record; a
                // system without one keeps the summary's defaults.
                foreach (IRecord record in doc.Root.GetRecSetOfTopLevel("ASTRO25TrunkingSystem"))                
                {
                    // A fresh summary per system; systemIdField and wacnIdField are cleared so a
                    // match from the previous system cannot carry over when this one has no FNE
                    // record.
                    item = new APXSystemInfoSummary();
                    systemIdField = null;
                    wacnIdField = null;
                    IStrField trunkingSysName = record.GetField(RadioFeatures.Consts.ASTRO25TrunkingSystem_TrkSysGeneralKeyofTrunkingSystem_A12658_Field.ID) as IStrField;
                    IRefField fneRef = record.GetField(RadioFeatures.Consts.ASTRO25TrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                    // Every FNE record is scanned; when more than one has the referenced UUID, the
                    // last match supplies the IDs.
                    foreach (IRecord r in doc.Root.GetRecSetOfTopLevel("ASTRO25FixedNetworkEquipment"))
                    {
                        if (r.UUID == fneRef.Value)
                        {
                            systemIdField = r.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                            wacnIdField = r.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralHomeWACNID_A8205_Field.ID) as IIntegerField;
                        }
                    }

                    // Without a matching FNE record, SystemId and HomeWacnId keep the values the
                    // new summary starts with; the WACN field value is cast to int for the
                    // summary.
                    item.SystemId = (systemIdField == null) ? item.SystemId : systemIdField.Value;
                    item.SystemName = trunkingSysName.Value;
                    item.SystemType = (int)AstroSystemType.Trunking;
                    item.SystemSubType = (int)AstroSystemSubType.Astro25;
                    item.HomeWacnId = (wacnIdField == null) ? item.HomeWacnId : (int)wacnIdField.Value;

                    ret.Add(item);
                }

                // Type II systems are summarized the same way, but their FNE record supplies only
                // the system ID, so HomeWacnId keeps its starting value and SystemSubType marks
                // them TypeTwo.
                foreach (IRecord record in doc.Root.GetRecSetOfTopLevel("CommonTypeIITrunkingSystem"))
                {
                    item = new APXSystemInfoSummary();
                    systemIdField = null;
                    IStrField trunkingSysName = record.GetField(RadioFeatures.Consts.CommonTypeIITrunkingSystem_TrkSysGeneralKeyofTrunkingSystem_A12658_Field.ID) as IStrField;
                    IRefField fneRef = record.GetField(RadioFeatures.Consts.CommonTypeIITrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                    foreach (IRecord r in doc.Root.GetRecSetOfTopLevel("CommonTypeIIFixedNetworkEquipment"))
                    {
                        if (r.UUID == fneRef.Value)
                        {
                            systemIdField = r.GetField(RadioFeatures.Consts.CommonTypeIIFixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                        }
                    }

                    item.SystemId = (systemIdField == null) ? item.SystemId : systemIdField.Value;
                    item.SystemName = trunkingSysName.Value;
                    item.SystemType = (int)AstroSystemType.Trunking;
                    item.SystemSubType = (int)AstroSystemSubType.TypeTwo;

                    ret.Add(item);
                }

            return ret;
        }

        #region Import Call List

        /// <summary>
        /// Applies a console call list to the document. Each collection key is a contact alias and
        /// its values are call IDs; aliases not yet in the Contact set become new contacts,
        /// existing ones have their call IDs reconciled, and with ckDeleteExtra, contacts missing
        /// from the collection first lose the call IDs of the selected system.
        /// </summary>
        internal void UpdateCallList(IBLDocument doc, NameValueCollection collection, bool ckDeleteExtra, string currentSystemId, string currentWacnId, bool astro25, bool typeII, string nameSelection, string wacnidDecValue, string systemidDecValue)
        {
            // New list items are added under the first UnifiedCallList record, so one record with
            // its child sets is created when the set is empty.
            IRecSet uclRecset = doc.Root.GetRecSetOfTopLevel("UnifiedCallList");
            if (uclRecset.Any() == false)
            {
                uclRecset.AppendRecordWiChildSet();
            }

            IRecSet uclItemRecset = uclRecset[0].GetRecSetByAbsOrRelPath("UnifiedCallListItem");
            IRecSet contactRecset = doc.Root.GetRecSetOfTopLevel("Contact");

            // The delete pass runs before any addition; if it stops at the minimum contact count,
            // deferredNodeToDelete is set and the loop below removes that contact once a new one
            // is added.
            if (ckDeleteExtra)
            {
                DeleteExtraCallIDs(doc, collection, astro25, typeII, wacnidDecValue, systemidDecValue);
            }

            foreach (string key in collection)
            {
                string[] keyValues = collection.GetValues(key);
                // Aliases are matched by exact, case-sensitive string equality on the contact
                // alias field.
                if(contactRecset.FirstOrDefault(r=> (r.GetField(RadioFeatures.Consts.Contact_UclGen_ContactAlias_A00009_Field.ID) as IStrField).Value == key)==null)
                {
                    // Once the Contact set is full the whole loop stops, so later keys are neither
                    // added nor updated, even when their contacts already exist.
                    if (!contactRecset.CanAppendRecords(1))
                    {
                        break;
                    }

                    AddContactFromAliasList(doc, uclItemRecset, contactRecset, key, keyValues, astro25, typeII, nameSelection, wacnidDecValue,systemidDecValue);

                    // A newly added contact lifts the count above the minimum, so the deferred
                    // empty contact can go now. Example: MinNum 1, one empty contact deferred, one
                    // contact added gives 2 - 1 = 1 > 0, so it is deleted.
                    if (ckDeleteExtra && deferredNodeToDelete != null && contactRecset.Count() - contactRecset.MinNum > 0)
                        DeleteEmptyContact(contactRecset, deferredNodeToDelete);
                }
                else
                {
                    // Existing contacts keep their records; only their call-ID entries are
                    // changed.
                    UpdateContactID(doc, contactRecset, key, keyValues, currentSystemId, currentWacnId,astro25,typeII, nameSelection, wacnidDecValue,systemidDecValue);
                }
            }
        }

        /// <summary>
        /// For each contact whose alias is not a key in the collection, removes its call-ID entries
        /// of the selected system (system and WACN IDs for ASTRO25, system ID only for Type II),
        /// clears hot-list items pointing to it, and deletes the contact when nothing is left.
        /// Returns false only when it stops at a deferred contact; UpdateCallList does not read the
        /// result.
        /// </summary>
        internal bool DeleteExtraCallIDs(IBLDocument doc, NameValueCollection collection, bool astro25, bool typeII, string WacnidDecValue, string SystemidDecValue)
        {

            IRecSet contactRecSet = doc.Root.GetRecSetOfTopLevel(RadioFeatures.Consts.Names.Contact);
            // Count() is re-read on each pass because deletions shrink the set; j is stepped back
            // after a deletion so the record that moves into slot j is not skipped.
            for (int j = 0; j < contactRecSet.Count(); j++)
            {
                IRecord currentContact = contactRecSet[j];
                // Becomes true once at least one call-ID entry of this contact is removed;
                // together with a non-empty result it marks the contact as updated.
                bool noEmpty = false;
                // An exception while handling one contact ends the work on that contact only; the
                // loop moves on to the next one.
                try
                {
                    string[] contactAliasKeyList = collection.AllKeys;
                    IStrField currentContactAliasName = currentContact.GetField(RadioFeatures.Consts.Contact_UclGen_ContactAlias_A00009_Field.ID) as IStrField;
                    // Contacts whose alias appears in the collection are left alone here;
                    // UpdateContactID reconciles them later.
                    if (Array.IndexOf(contactAliasKeyList, currentContactAliasName.Value) == -1)
                    {
                        // ASTRO25 is checked first, so when both flags are true the Type II
                        // entries are not examined.
                        if (astro25)
                        {
                            IRecSet currentTrkASTRO25RecSet = currentContact.GetChild(RadioFeatures.Consts.Contact_ASTRO25TrunkingIDList_A12361_GroupItem.Name) as IRecSet;
                            for (int i = 0; i < currentTrkASTRO25RecSet.Count(); i++)
                            {
                                IIntegerField systemIDField = null;
                                IIntegerField wacnIDField = null;
                                IRecord currentASTRO25Rec = currentTrkASTRO25RecSet[i];
                                // An entry tied to a trunking system takes its IDs from that
                                // system's FNE record; an entry with no selected system reads its
                                // own customized ID fields, as written by AddTrkAstroCallID for
                                // the customized choice.
                                IRefField systemAliasRef = currentASTRO25Rec.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_SystemAlias_A00010_Field.ID) as IRefField;
                                if (systemAliasRef.SelRecord != null)
                                {
                                    IRefField fneRef = systemAliasRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25TrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                                    if (fneRef.SelRecord != null)
                                    {
                                        systemIDField = fneRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                                        wacnIDField = fneRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralHomeWACNID_A8205_Field.ID) as IIntegerField;
                                    }
                                }
                                else
                                {
                                    systemIDField = currentASTRO25Rec.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedHomeSystemID_A00016_Field.ID) as IIntegerField;
                                    wacnIDField = currentASTRO25Rec.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedWACNID_A00015_Field.ID) as IIntegerField;
                                }

                                // IDs are compared as invariant decimal strings. Example: a stored
                                // system ID of 291 becomes "291" and matches a SystemidDecValue of
                                // "291", but not "0291".
                                if (systemIDField != null)
                                {
                                    Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                                    if (convertInt64.ToString(CultureInfo.InvariantCulture) == SystemidDecValue)
                                    {
                                        if (wacnIDField != null)
                                        {
                                            convertInt64 = Convert.ToInt64(wacnIDField.Value);
                                            if (convertInt64.ToString(CultureInfo.InvariantCulture) == WacnidDecValue)
                                            {
                                                // Before the entry goes, every ASTRO25 hot list is
                                                // scanned for items whose contact alias leads back
                                                // to this contact: hot item alias ref, then the
                                                // selected UnifiedCallListItem, then its contact
                                                // alias ref, then the contact UUID.
                                                foreach (IRecord hotList in doc.Root.GetRecSetOfTopLevel("ASTRO25TrunkingHotList"))
                                                {
                                                    IRecSet hotListItemRecSet = hotList.GetRecSetFromSelf(RadioFeatures.Consts.ASTRO25TrunkingHotList_ASTRO25TrunkingHotItem_A00035_GroupItem.Name);
                                                    // The predicate also resets the alias and call-ID
                                                    // refs of each matching item to their unassigned
                                                    // keys, and ToList forces it over every item, so
                                                    // matches are cleared even when they are not deleted
                                                    // below.
                                                    List<IRecord> hotListItemRecords = hotListItemRecSet.Where(c =>
                                                    {
                                                        IRefField hotListItemRefField = c.GetField(RadioFeatures.Consts.ASTRO25TrunkingHotItem_UclAstro25TrkHotList_ContactAlias_A00037_Field.ID) as IRefField;
                                                        IRefField hotListCallIDRefField = c.GetField(RadioFeatures.Consts.ASTRO25TrunkingHotItem_UclAstro25TrkHotList_CallID_a00038_Field.ID) as IRefField;
                                                        if ((hotListItemRefField.SelRecord?.GetChild(RadioFeatures.Consts.UnifiedCallList_UclContactAlias_A00001_Field.ID) as IRefField)?.SelRecord?.UUID == currentContact.UUID)
                                                        {
                                                            hotListItemRefField.Value = UclAstro25TrkHotList_ContactAlias_A00037_Lov.ID_UNASSIGNED.Key;
                                                            hotListCallIDRefField.Value = UclAstro25TrkHotList_CallID_a00038_Lov.ID_UNASSIGNED.Key;
                                                            return true;
                                                        }
                                                        return false;
                                                    }
                                                    ).ToList();

                                                    if (hotListItemRecords != null && hotListItemRecords.Count > 0)
                                                    {
                                                        // Matched hot-list items are deleted only while the
                                                        // item set is above its minimum size; otherwise they
                                                        // stay, already reset to unassigned.
                                                        if (hotListItemRecSet.Count() - hotListItemRecSet.MinNum > 0)
                                                        {
                                                            hotListItemRecSet.DelRecords(hotListItemRecords);
                                                        }
                                                    }
                                                }

                                                // i is stepped back because removing the entry
                                                // shifts the next one into slot i.
                                                currentTrkASTRO25RecSet.DelRecord(currentASTRO25Rec);
                                                noEmpty = true;
                                                i--;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (typeII)
                        {
                            // The Type II branch mirrors the ASTRO25 one with Type II field IDs
                            // and matches on the system ID alone.
                            IRecSet currentTypeIIRecSet = currentContact.GetChild(RadioFeatures.Consts.Contact_TypeIITrunkingIDList_A12365_GroupItem.Name) as IRecSet;
                            for (int i = 0; i < currentTypeIIRecSet.Count(); i++)
                            {
                                IIntegerField systemIDField = null;
                                IRecord currentTypeIIRec = currentTypeIIRecSet[i];
                                IRefField systemAliasRef = currentTypeIIRec.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_SystemAlias_A00017_Field.ID) as IRefField;

                                if (systemAliasRef.SelRecord != null)
                                {
                                    IRefField fneRef = systemAliasRef.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIITrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                                    if (fneRef.SelRecord != null)
                                    {
                                        systemIDField = fneRef.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIIFixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                                    }
                                }
                                else
                                {
                                    systemIDField = currentTypeIIRec.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_CustomizedSystemID_A00021_Field.ID) as IIntegerField;
                                }

                                if (systemIDField != null)
                                {
                                    Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                                    if (convertInt64.ToString(CultureInfo.InvariantCulture) == SystemidDecValue)
                                    {
                                        // Type II hot lists are cleared and pruned the same way as
                                        // the ASTRO25 ones above.
                                        foreach (IRecord hotList in doc.Root.GetRecSetOfTopLevel("TypeIITrunkingHotList"))
                                        {
                                            IRecSet hotListItemRecSet = hotList.GetRecSetFromSelf(RadioFeatures.Consts.TypeIITrunkingHotList_TypeIITrunkingHotItem_A00039_GroupItem.Name);
 
                                            List<IRecord> hotListItemRecords = hotListItemRecSet.Where(c =>
                                            {
                                                IRefField hotListItemRefField = c.GetField(RadioFeatures.Consts.TypeIITrunkingHotItem_UclT2TrkHotList_ContactAlias_A00040_Field.ID) as IRefField;
                                                IRefField hotListCallIDRefField = c.GetField(RadioFeatures.Consts.TypeIITrunkingHotItem_UclT2TrkHotList_CallID_A00041_Field.ID) as IRefField;
                                                if ((hotListItemRefField.SelRecord?.GetChild(RadioFeatures.Consts.UnifiedCallList_UclContactAlias_A00001_Field.ID) as IRefField)?.SelRecord?.UUID == currentContact.UUID)
                                                {
                                                    hotListItemRefField.Value = UclT2TrkHotList_ContactAlias_A00040_Lov.ID_UNASSIGNED.Key;
                                                    hotListCallIDRefField.Value = UclT2TrkHotList_CallID_A00041_Lov.ID_UNASSIGNED.Key;
                                                    return true;
                                                }
                                                return false;
                                            }
                                            ).ToList();

                                            if (hotListItemRecords != null && hotListItemRecords.Count > 0)
                                            {
                                                if (hotListItemRecSet.Count() - hotListItemRecSet.MinNum > 0)
                                                {
                                                    hotListItemRecSet.DelRecords(hotListItemRecords);
                                                }
                                            }
                                        }

                                        // As above, i steps back so the shifted entry is still
                                        // examined.
                                        currentTypeIIRecSet.DelRecord(currentTypeIIRec);
                                        noEmpty = true;
                                        i--;
                                    }
                                }
                            }
                        }

                        // A contact counts as empty when none of its child record sets holds a
                        // record; plain fields such as the alias are ignored.
                        bool isEmptyContact = true;

                        // check if the current contact is empty
                        foreach (INode child in currentContact.Children)
                        {
                            if (child is IRecSet && (child as IRecSet).Count() > 0)
                            {
                                isEmptyContact = false;
                                break;
                            }
                        }

                        // Counted as updated only when entries were removed and some child records
                        // remain; a contact that became empty is counted by DeleteEmptyContact
                        // instead when it is deleted.
                        if (noEmpty && !isEmptyContact)
                        {
                            NumOfContactUpdated++;
                        }

                        if (isEmptyContact)
                        {
                            // The record set is already at its minimum size, so this contact
                            // cannot be deleted yet. It is remembered in deferredNodeToDelete and
                            // the whole scan stops. UpdateCallList deletes it once an import has
                            // added a contact above the minimum.
                            if (contactRecSet.Count() - contactRecSet.MinNum == 0)
                            {
                                deferredNodeToDelete = currentContact;
                                return false;
                            }

                            // The contact and its UnifiedCallList items are removed, and j steps
                            // back for the shifted record.
                            DeleteEmptyContact(contactRecSet, currentContact);
                            j--;
                        }
                    }
                }
                catch (Exception)
                {
                }
               
            }

            return true;
        }

        /// <summary>
        /// Creates a contact with the given alias, fills its call-ID entries for the selected
        /// system type, and links it into the call list through a new UnifiedCallListItem. Always
        /// returns true; an exception after the record is created leaves the contact in place and
        /// skips the remaining steps, including the counter and the list item.
        /// </summary>
        internal bool AddContactFromAliasList(IBLDocument doc, IRecSet uclItemRecset,IRecSet contactRecset, string key, string[] keyValues, bool astro25, bool typeII, string nameSelection, string WacnidDecValue, string SystemidDecValue)
        {
            IList<KeyValuePair<string, object>> parms = new List<KeyValuePair<string, object>>();
            parms.Add(new KeyValuePair<string, object>(RadioFeatures.Consts.Contact_UclGen_ContactAlias_A00009_Field.ID, key));

            // The alias is passed as input data when the record is created and set again on the
            // next line through SetFieldValue.
            IRecord newContactRec = OperationFactory.Instance.AddOneRecordWithInputData(contactRecset, parms);
            try
            {
                newContactRec.GetField(RadioFeatures.Consts.Contact_UclGen_ContactAlias_A00009_Field.ID).SetFieldValue(key);

                // ASTRO25 wins when both flags are set; with neither set, the contact gets no
                // call-ID entries.
                if (astro25)
                {
                    AddTrkAstroCallID(doc, newContactRec, keyValues, nameSelection, WacnidDecValue, SystemidDecValue);
                }
                else if (typeII)
                {
                    AddTrkIICallID(doc, newContactRec, keyValues, nameSelection, WacnidDecValue, SystemidDecValue);
                }

                // The contact is counted as added before its call-list item exists.
                NumOfContactAdded++;

                // The new list item refers to the contact by UUID; DeleteEmptyContact later finds
                // and removes such items through these references.
                IRecord newListItemRec = OperationFactory.Instance.AddOneRecord(uclItemRecset);
                (newListItemRec.GetField(RadioFeatures.Consts.UnifiedCallList_UclContactAlias_A00001_Field.ID) as IRefField).Value = newContactRec.UUID;
            }
            catch
            {
            }
            return true;
        } 

        /// <summary>
        /// Appends one ASTRO25 call-ID entry per ID, up to the free slots left in the contact's
        /// ASTRO25 list; IDs beyond that are dropped from the end.
        /// </summary>
        internal void AddTrkAstroCallID(IBLDocument doc, IRecord contact, string[] keyvalue, string nameSelection, string WacnidDecValue, string SystemidDecValue)
        {
            IRecSet currentTrkAstro25Callid = contact.GetChild(RadioFeatures.Consts.Contact_ASTRO25TrunkingIDList_A12361_GroupItem.Name) as IRecSet;
            // Free slots are MaxNum minus the current count. Example: MaxNum 16 with 14 entries
            // gives 2, so from five IDs only the first two are added; with 0 free slots nothing is
            // added.
            int sum = currentTrkAstro25Callid.MaxNum - currentTrkAstro25Callid.Count();
            string[] consider = new string[sum];
            if (keyvalue.Length <= sum)
            {
                // When every ID fits, the caller's array is used as it is and the pre-sized array
                // is discarded.
                consider = keyvalue;
            }
            else
            {
                Array.Copy(keyvalue, consider, sum);
            }
            foreach (string id in consider)
            {
                IList<KeyValuePair<string, object>> parms = new List<KeyValuePair<string, object>>();
                parms.Add(new KeyValuePair<string, object>(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_IndividualID_A00013_Field.ID, id));
                var newCall = OperationFactory.Instance.AddOneRecordWithInputData(currentTrkAstro25Callid, parms);
                // A nameSelection other than the literal "<Customized>" names an existing ASTRO25
                // trunking system, found by its key name (first match), and the entry refers to
                // that system's UUID.
                if (nameSelection != "<Customized>")
                {
                    IRefField trunkAlias = newCall.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_SystemAlias_A00010_Field.ID) as IRefField;
                    var trunkrecord = doc.Root.GetRecSetOfTopLevel("ASTRO25TrunkingSystem").FirstOrDefault(r => (r.GetField(RadioFeatures.Consts.ASTRO25TrunkingSystem_TrkSysGeneralKeyofTrunkingSystem_A12658_Field.ID) as IStrField).Value == nameSelection);
                    trunkAlias.Value = trunkrecord.UUID;
                }
                else
                {
                    IRefField trunkAlias = newCall.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_SystemAlias_A00010_Field.ID) as IRefField;
                    // For the customized choice the alias is set to the reference field's second
                    // prepended key and the WACN and system IDs are stored on the entry itself;
                    // readers fall back to these fields when the alias selects no record.
                    trunkAlias.Value = trunkAlias.PrependKeys[1] as string;
                    (newCall.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedWACNID_A00015_Field.ID) as IIntegerField).SetFieldValue(WacnidDecValue);
                    (newCall.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedHomeSystemID_A00016_Field.ID) as IIntegerField).SetFieldValue(SystemidDecValue);
                }

                (newCall.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_IndividualID_A00013_Field.ID) as IIntegerField).SetFieldValue(id);
            }
        }

        /// <summary>
        /// Type II counterpart of AddTrkAstroCallID with the same free-slot cap; in the customized
        /// case it writes only the customized system ID.
        /// </summary>
        internal void AddTrkIICallID(IBLDocument doc, IRecord contact, string[] keyvalue, string nameSelection, string WacnidDecValue, string SystemidDecValue)
        {
            IRecSet currentTrkTIICallid = contact.GetChild(RadioFeatures.Consts.Contact_TypeIITrunkingIDList_A12365_GroupItem.Name) as IRecSet;

            int sum = currentTrkTIICallid.MaxNum - currentTrkTIICallid.Count();
            string[] consider = new string[sum];

            if (keyvalue.Length <= sum)
            {
                consider = keyvalue;
            }
            else
            {
                Array.Copy(keyvalue, consider, sum);
            }

            foreach (string id in consider)
            {
                IList<KeyValuePair<string, object>> parms = new List<KeyValuePair<string, object>>();
                parms.Add(new KeyValuePair<string, object>(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_IndividualID_A00019_Field.ID, id));
                var newCall = OperationFactory.Instance.AddOneRecordWithInputData(currentTrkTIICallid, parms);
                IRefField trunkAlias = newCall.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_SystemAlias_A00017_Field.ID) as IRefField;

                if (nameSelection != "<Customized>")
                {
                    var trunkrecord = doc.Root.GetRecSetOfTopLevel("CommonTypeIITrunkingSystem").FirstOrDefault(r => (r.GetField(RadioFeatures.Consts.CommonTypeIITrunkingSystem_TrkSysGeneralKeyofTrunkingSystem_A12658_Field.ID) as IStrField).Value == nameSelection);
                    trunkAlias.Value = trunkrecord.UUID;
                }
                else
                {
                    trunkAlias.Value = trunkAlias.PrependKeys[1] as string;
                    (newCall.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_CustomizedSystemID_A00021_Field.ID) as IIntegerField).SetFieldValue(SystemidDecValue);
                }

                (newCall.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_IndividualID_A00019_Field.ID) as IIntegerField).SetFieldValue(id);
            }
        }

        /// <summary>
        /// Import call list from console
        /// </summary>
        public void ImportFromConsole(IBLDocument doc, ProductFamily productFamily, NameValueCollection collection, bool ckDeleteExtra, string currentSystemId, string currentWacnId, bool astro25, bool typeII, string nameSelection, string WacnidDecValue, string SystemidDecValue, out string message)
        {
  
            // The counters are zeroed so the message reports this import alone.
            NumOfContactAdded = 0;
            NumOfContactDeleted = 0;
            NumOfContactUpdated = 0;
            message = string.Empty;

            UpdateCallList(doc, collection, ckDeleteExtra, currentSystemId, currentWacnId, astro25, typeII, nameSelection, WacnidDecValue, SystemidDecValue);

            // Builds three lines with counts formatted for the current culture. Example: 2 added,
            // 0 deleted and 1 updated give "2 contact(s) added.", "0 contact(s) deleted." and "1
            // contact(s) updated." separated by newlines.
            message += NumOfContactAdded.ToString(CultureInfo.CurrentCulture) + " contact(s) added.\n";
            message += NumOfContactDeleted.ToString(CultureInfo.CurrentCulture) + " contact(s) deleted.\n";
            message += NumOfContactUpdated.ToString(CultureInfo.CurrentCulture) + " contact(s) updated.";
        }

        /// <summary>
        /// Deletes a contact together with the call-list items that refer to it, counts the
        /// deletion, and clears deferredNodeToDelete whatever node was passed. Always returns true.
        /// </summary>
        internal bool DeleteEmptyContact(IRecSet contactRecSet, IRecord node)
        {
            // Reference fields inside UnifiedCallListItem records that point to this contact; each
            // one's parent record is the list item to remove.
            IList<IRefField> refFields = node.ListAllReferFieldsInSet("UnifiedCallListItem");
            // The top-level UnifiedCallList set is reached from the Contact set; when it has no
            // record, the contact is deleted without touching list items.
            IRecSet uClRecSet = contactRecSet.GetRecSetOfTopLevel("UnifiedCallList");
            if (uClRecSet.Any())
            {
                IRecSet uClListRecSet = uClRecSet[0].GetRecSetByAbsOrRelPath("UnifiedCallListItem");
                foreach (IRefField refField in refFields)
                {
                    uClListRecSet.DelRecord(refField.Parent as IRecord);
                }
            }

            contactRecSet.DelRecord(node);
            NumOfContactDeleted++;
            deferredNodeToDelete = null;
            return true;
        }

        /// <summary>
        /// Reconciles the call IDs of an existing contact with the console values for the selected
        /// system type. Only entries matching the current system (and for ASTRO25 the current WACN)
        /// are compared and changed; entries of other systems are kept. Always returns true.
        /// </summary>
        internal bool UpdateContactID(IBLDocument doc, IRecSet contactRecSet, string key, string[] keyValues, string currentSystemId, string currentWacnId, bool astro25, bool typeII, string nameSelection, string WacnidDecValue, string SystemidDecValue)
        {
            // UpdateCallList calls this only after finding a contact with the same alias, so the
            // first match is that contact.
            IRecord matchingContactRecord = contactRecSet.FirstOrDefault(r => (r.GetField(RadioFeatures.Consts.Contact_UclGen_ContactAlias_A00009_Field.ID) as IStrField).Value == key);

            // A copy of the console values, so truncating or consuming it below leaves the
            // collection unchanged.
            List<string> callIDsFromConsole = new List<string>(keyValues);

            if (astro25)
            {
                IRecSet trkAstroRecset = matchingContactRecord.GetChild(RadioFeatures.Consts.Contact_ASTRO25TrunkingIDList_A12361_GroupItem.Name) as IRecSet;
                List<string> list = new List<string>();

                // Collects the call IDs of entries whose system and WACN IDs, resolved the same
                // way as in DeleteExtraCallIDs, equal currentSystemId and currentWacnId.
                for (int i = 0; i <= trkAstroRecset.Count() - 1; i++)
                {
                    IIntegerField systemIDField = null;
                    IIntegerField wacnIDField = null;

                    IRefField trkAstroAlias = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_SystemAlias_A00010_Field.ID) as IRefField;
                    if (trkAstroAlias.SelRecord != null)
                    {
                        IRefField systemRef = trkAstroAlias.SelRecord.GetField(RadioFeatures.Consts.ASTRO25TrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                        if (systemRef.SelRecord != null)
                        {
                            systemIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                            wacnIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralHomeWACNID_A8205_Field.ID) as IIntegerField;
                        }
                    }
                    else
                    {
                        systemIDField = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedHomeSystemID_A00016_Field.ID) as IIntegerField;
                        wacnIDField = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedWACNID_A00015_Field.ID) as IIntegerField;
                    }

                    if (systemIDField != null)
                    {
                        Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                        if (convertInt64.ToString(CultureInfo.InvariantCulture) == currentSystemId)
                        {
                            if (wacnIDField != null)
                            {
                                Int64 convertWacnInt64 = Convert.ToInt64(wacnIDField.Value);
                                if (convertWacnInt64.ToString(CultureInfo.InvariantCulture) == currentWacnId)
                                {
                                    IIntegerField callidField = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_IndividualID_A00013_Field.ID) as IIntegerField;
                                    list.Add(callidField.Value.ToString(CultureInfo.InvariantCulture));
                                }
                            }
                        }
                    }
                }

                // The console list is cut to what fits: the free slots plus the matched entries,
                // which can be overwritten. Example: MaxNum 16, 15 entries and 3 matched give 1 +
                // 3 = 4, so six console IDs become the first four.
                int freeTrkASTRO25Count = trkAstroRecset.MaxNum - trkAstroRecset.Count();
                if (callIDsFromConsole.Count > freeTrkASTRO25Count + list.Count)
                {
                    callIDsFromConsole = callIDsFromConsole.GetRange(0, freeTrkASTRO25Count + list.Count);
                }

                // Nothing is written when both lists hold the same IDs.
                if (UpdateCallIDsAreNeeded(list, callIDsFromConsole))
                {
                    try
                    {
                        UpdateTrkAstroCallID(doc, trkAstroRecset, matchingContactRecord, list, callIDsFromConsole, currentSystemId, currentWacnId, nameSelection, WacnidDecValue, SystemidDecValue);
                    }
                    catch
                    {
                    }
                }
            }
            else if (typeII)
            {
                IRecSet trkT2Recset = matchingContactRecord.GetChild(RadioFeatures.Consts.Contact_TypeIITrunkingIDList_A12365_GroupItem.Name) as IRecSet;
                List<string> list = new List<string>();

                // Type II entries are matched on system ID alone, compared here with
                // SystemidDecValue rather than currentSystemId.
                for (int i = 0; i <= trkT2Recset.Count() - 1; i++)
                {
                    IIntegerField systemIDField = null;
                    IRecord currentRecord = trkT2Recset[i];

                    IRefField trkT2Alias = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_SystemAlias_A00017_Field.ID) as IRefField;
                    if (trkT2Alias.SelRecord != null)
                    {
                        IRefField systemRef = trkT2Alias.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIITrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                        if (systemRef.SelRecord != null)
                        {
                            systemIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIIFixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                        }
                    }
                    else
                    {
                        systemIDField = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_CustomizedSystemID_A00021_Field.ID) as IIntegerField;
                    }

                    if (systemIDField != null)
                    {
                        Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                        if (convertInt64.ToString(CultureInfo.InvariantCulture) == SystemidDecValue)
                        {
                            IIntegerField callidField = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_IndividualID_A00019_Field.ID) as IIntegerField;
                            list.Add(callidField.Value.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }

                // Same capacity cut as in the ASTRO25 branch.
                int freeTypeIICount = trkT2Recset.MaxNum - trkT2Recset.Count();
                if (callIDsFromConsole.Count > freeTypeIICount + list.Count)
                {
                    callIDsFromConsole = callIDsFromConsole.GetRange(0, freeTypeIICount + list.Count);
                }

                if (UpdateCallIDsAreNeeded(list, callIDsFromConsole))
                {
                    try
                    {
                        UpdateTrkT2CallID(doc, trkT2Recset, matchingContactRecord, list, callIDsFromConsole, currentSystemId, nameSelection, WacnidDecValue, SystemidDecValue);
                    }
                    catch
                    {
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the two lists as sets of strings: true when either holds an ID the other lacks,
        /// or when listCpg is null. Order and repeats do not matter. Example: ["5","7"] against
        /// ["7","5"] gives false; ["5","7"] against ["5"] gives true because "7" is missing.
        /// </summary>
        internal bool UpdateCallIDsAreNeeded(List<string> listCpg, List<string> listConsole)
        {
            if (listCpg != null)
            {
                foreach (string callIDFromCpg in listCpg)
                {
                    if (!listConsole.Contains(callIDFromCpg))
                        return true;
                }

                foreach (string callIDFromConsole in listConsole)
                {
                    if (!listCpg.Contains(callIDFromConsole))
                        return true;
                }
            }
            else
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks the contact's ASTRO25 entries in order. Each entry matching the current system and
        /// WACN keeps its ID when the console list has it, or is overwritten with the first
        /// remaining console ID; the used ID leaves the console list. Leftover console IDs are then
        /// added, or, when the console list ran out first, trailing matching entries are deleted.
        /// Counts the contact as updated once.
        /// </summary>
        internal void UpdateTrkAstroCallID(IBLDocument doc, IRecSet trkAstroRecset, IRecord matchingContact, List<string> list, List<string> callIDsFromConsole, string currentSystemId, string currentWacnId, string nameSelection, string WacnidDecValue, string SystemidDecValue )
        {
            int numOfTrkAstroToBeDeleted = 0;
            if (list != null)
            {
                for (int i = 0; i <= trkAstroRecset.Count() - 1; i++)
                {
                    IIntegerField systemIDField = null;
                    IIntegerField wacnIDField = null;

                    IRefField trkAstroAlias = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_SystemAlias_A00010_Field.ID) as IRefField;
                    if (trkAstroAlias.SelRecord != null)
                    {
                        IRefField systemRef = trkAstroAlias.SelRecord.GetField(RadioFeatures.Consts.ASTRO25TrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                        if (systemRef.SelRecord != null)
                        {
                            systemIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                            wacnIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralHomeWACNID_A8205_Field.ID) as IIntegerField;
                        }
                    }
                    else
                    {
                        systemIDField = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedHomeSystemID_A00016_Field.ID) as IIntegerField;
                        wacnIDField = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedWACNID_A00015_Field.ID) as IIntegerField;
                    }

                    if (systemIDField != null)
                    {
                        Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                        if (convertInt64.ToString(CultureInfo.InvariantCulture) == currentSystemId)
                        {
                            if (wacnIDField != null)
                            {
                                Int64 convertWacnInt64 = Convert.ToInt64(wacnIDField.Value);
                                if (convertWacnInt64.ToString(CultureInfo.InvariantCulture) == currentWacnId)
                                {
                                    IIntegerField callidField = trkAstroRecset[i].GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_IndividualID_A00013_Field.ID) as IIntegerField;
                                    string currentid = callidField.Value.ToString(CultureInfo.InvariantCulture);
                                    // Example: console list ["3","9"], entries 5 then 9: 5 is not
                                    // listed, so it becomes 3 and the list is ["9"]; 9 is listed
                                    // and removed, leaving the list empty.
                                    if (!callIDsFromConsole.Contains(currentid))
                                    {
                                        callidField.SetFieldValue(callIDsFromConsole[0]);
                                        callIDsFromConsole.RemoveAt(0);
                                    }
                                    else
                                    {
                                        callIDsFromConsole.Remove(currentid);
                                    }

                                    // before loop ends, if all call ids from console are matched with current call ids from master cpg, no need to add/del call ids
                                    if (callIDsFromConsole.Count == 0)
                                    {
                                        // The number of entries after position i, all candidates
                                        // for deletion. Example: 5 entries with the list emptied
                                        // at i = 1 gives 5 - 1 - 1 = 3.
                                        numOfTrkAstroToBeDeleted = trkAstroRecset.Count() - 1 - i;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // if there are still call ids left, only add new call ids
                if (callIDsFromConsole.Count > 0)
                {
                    // AddTrkAstroCallID applies its own free-slot cap, so IDs beyond the free
                    // slots are dropped.
                    string[] addCallIDs = callIDsFromConsole.ToArray();
                    if (trkAstroRecset.MaxNum - trkAstroRecset.Count() > 0)
                    {
                        AddTrkAstroCallID(doc, matchingContact, addCallIDs, nameSelection, WacnidDecValue, SystemidDecValue);
                    }
                }
                // after first count == 0 ends, once all call ids from console are matched, extra call ids in master cpg will be deleted
                else if (numOfTrkAstroToBeDeleted > 0)
                {
                    // Deletion starts at the last entry and walks backward, so removing one does
                    // not shift entries still to be visited; only entries matching the current
                    // system and WACN are removed, so fewer than numOfTrkAstroToBeDeleted may go.
                    int index = trkAstroRecset.Count() - 1;
                    for (int i = 0; i < numOfTrkAstroToBeDeleted; i++)
                    {
                        IRecord currentRecord = trkAstroRecset[index];

                        IIntegerField systemIDField = null;
                        IIntegerField wacnIDField = null;

                        IRefField trkAstroAlias = currentRecord.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_SystemAlias_A00010_Field.ID) as IRefField;
                        if (trkAstroAlias.SelRecord != null)
                        {
                            IRefField systemRef = trkAstroAlias.SelRecord.GetField(RadioFeatures.Consts.ASTRO25TrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                            if (systemRef.SelRecord != null)
                            {
                                systemIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                                wacnIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.ASTRO25FixedNetworkEquipment_TrkSysGeneralHomeWACNID_A8205_Field.ID) as IIntegerField;
                            }
                        }
                        else
                        {
                            systemIDField = currentRecord.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedHomeSystemID_A00016_Field.ID) as IIntegerField;
                            wacnIDField = currentRecord.GetField(RadioFeatures.Consts.ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedWACNID_A00015_Field.ID) as IIntegerField;
                        }

                        if (systemIDField != null)
                        {
                            Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                            if (convertInt64.ToString(CultureInfo.InvariantCulture) == currentSystemId)
                            {
                                if (wacnIDField != null)
                                {
                                    Int64 convertWacnInt64 = Convert.ToInt64(wacnIDField.Value);
                                    if (convertWacnInt64.ToString(CultureInfo.InvariantCulture) == currentWacnId)
                                    {
                                        trkAstroRecset.DelRecord(currentRecord);
                                    }
                                }
                            }
                        }
                        index--;
                    }
                }
            }
            else
            {
                // With no list of matched IDs, all console IDs are treated as new and appended
                // within the free slots.
                string[] addCallIDs = callIDsFromConsole.ToArray();
                if (trkAstroRecset.MaxNum - trkAstroRecset.Count() > 0)
                {
                    AddTrkAstroCallID(doc, matchingContact, addCallIDs, nameSelection, WacnidDecValue, SystemidDecValue);
                }
            }

            // The contact counts as updated once per call, whatever was changed.
            NumOfContactUpdated++;
        }

        /// <summary>
        /// Type II counterpart of UpdateTrkAstroCallID, matching on system ID alone. The first pass
        /// compares with currentSystemId, the backward deletion pass with SystemidDecValue.
        /// </summary>
        internal void UpdateTrkT2CallID(IBLDocument doc, IRecSet trkT2Recset, IRecord matchingContact, List<string> list, List<string> callIDsFromConsole, string currentSystemId, string nameSelection, string WacnidDecValue, string SystemidDecValue)
        {
            int numOfTrkTIIToBeDeleted = 0;
            if (list != null)
            {
                for (int i = 0; i <= trkT2Recset.Count() - 1; i++)
                {
                    IIntegerField systemIDField = null;
                    IRecord currentRecord = trkT2Recset[i];

                    IRefField trkT2Alias = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_SystemAlias_A00017_Field.ID) as IRefField;
                    if (trkT2Alias.SelRecord != null)
                    {
                        IRefField systemRef = trkT2Alias.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIITrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                        if (systemRef.SelRecord != null)
                        {
                            systemIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIIFixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                        }
                    }
                    else
                    {
                        systemIDField = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_CustomizedSystemID_A00021_Field.ID) as IIntegerField;
                    }

                    if (systemIDField != null)
                    {
                        Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                        if (convertInt64.ToString(CultureInfo.InvariantCulture) == currentSystemId)
                        {
                            IIntegerField callidField = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_IndividualID_A00019_Field.ID) as IIntegerField;
                            string currentid = callidField.Value.ToString(CultureInfo.InvariantCulture);
                            if (!callIDsFromConsole.Contains(currentid))
                            {
                                callidField.SetFieldValue(callIDsFromConsole[0]);
                                callIDsFromConsole.RemoveAt(0);
                            }
                            else
                            {
                                callIDsFromConsole.Remove(currentid);
                            }

                            // before loop ends, if all call ids from console are matched with current call ids from master cpg, no need to add/del call ids
                            if (callIDsFromConsole.Count == 0)
                            {
                                // Entries after position i; the backward pass below checks each
                                // one before deleting it.
                                numOfTrkTIIToBeDeleted = trkT2Recset.Count() - 1 - i;
                                break;
                            }
                        }
                    }
                }
                // if there are still call ids left, only add new call ids
                if (callIDsFromConsole.Count > 0)
                {
                    string[] addCallIDs = callIDsFromConsole.ToArray();
                    if (trkT2Recset.MaxNum - trkT2Recset.Count() > 0)
                    {
                        AddTrkIICallID(doc, matchingContact, addCallIDs, nameSelection, WacnidDecValue, SystemidDecValue);
                    }
                }
                // after first count == 0 ends, once all call ids from console are matched, extra call ids in master cpg will be deleted
                else if (numOfTrkTIIToBeDeleted > 0)
                {
                    // Backward walk, as in the ASTRO25 version, so deletions do not shift
                    // unvisited entries.
                    int index = trkT2Recset.Count() - 1;

                    for (int i = 0; i < numOfTrkTIIToBeDeleted; i++)
                    {
                        IIntegerField systemIDField = null;
                        IRecord currentRecord = trkT2Recset[index];

                        IRefField trkT2Alias = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_SystemAlias_A00017_Field.ID) as IRefField;
                        if (trkT2Alias.SelRecord != null)
                        {
                            IRefField systemRef = trkT2Alias.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIITrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field.ID) as IRefField;
                            if (systemRef.SelRecord != null)
                            {
                                systemIDField = systemRef.SelRecord.GetField(RadioFeatures.Consts.CommonTypeIIFixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field.ID) as IIntegerField;
                            }
                        }
                        else
                        {
                            systemIDField = currentRecord.GetField(RadioFeatures.Consts.TypeIITrunkingIDList_UclT2Trk_CustomizedSystemID_A00021_Field.ID) as IIntegerField;
                        }

                        if (systemIDField != null)
                        {
                            Int64 convertInt64 = Convert.ToInt64(systemIDField.Value);
                            if (convertInt64.ToString(CultureInfo.InvariantCulture) == SystemidDecValue)
                            {
                                trkT2Recset.DelRecord(currentRecord);
                            }
                        }
                        index--;
                    }
                }
            }
            else
            {
                string[] addCallIDs = callIDsFromConsole.ToArray();
                if (trkT2Recset.MaxNum - trkT2Recset.Count() > 0)
                {
                    AddTrkIICallID(doc, matchingContact, addCallIDs, nameSelection, WacnidDecValue, SystemidDecValue);
                }
            }

            NumOfContactUpdated++;
        }
        #endregion Import Call List

        /// <summary>
        /// Determine if model number is conventional only
        /// </summary>
        /// <param name="ModelNumber"></param>
        /// <param name="FlashCode"></param>
        /// <returns></returns>
        public bool IsConventionalOnly(string ModelNumber, string FlashCode)
        {
            // A missing model number or flashcode yields false.
            if (string.IsNullOrEmpty(ModelNumber) || string.IsNullOrEmpty(FlashCode))
            {
                return false;
            }

            // Decodes the option set from model number and flashcode; the radio counts as
            // conventional only when neither option ID 36 nor 37 is present.
            OptionsCollection decodeResult = ASTRO.SpecialFeatures.ASTROSpecialFeatures.Instance.GetASTROOptionsCollection(ModelNumber, FlashCode);
            if (!(decodeResult.ContainOptionID(36) || decodeResult.ContainOptionID(37)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To determine common or type-II
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool IsTypeII(IBLDocument doc)
        {
            // Reads model number and flashcode from the first VirtualRadioModel and
            // VirtualRadioOptions records. Returns true when either set is missing or empty, false
            // when either value is empty, and otherwise false exactly when option ID 63 is
            // decoded.
            IRecSet VirtualRadioOptionsRecs = doc.Root.GetRecSetOfTopLevel("VirtualRadioOptions");
            IRecSet VirtualRadioModelRecs = doc.Root.GetRecSetOfTopLevel("VirtualRadioModel");
            if (VirtualRadioOptionsRecs != null && VirtualRadioModelRecs != null && VirtualRadioOptionsRecs.Children.Length != 0 && VirtualRadioModelRecs.Children.Length != 0)
            {
                string modelnumber = (VirtualRadioModelRecs[0].GetChild("RadInfoGeneralModelNumber_A8539") as IStrField).Value;
                string flashcode = (VirtualRadioOptionsRecs[0].GetChild("RadInfoFLASHportFLASHcode_A8132") as IStrField).Value;
                if (string.IsNullOrEmpty(modelnumber) || string.IsNullOrEmpty(flashcode))
                    return false;
                OptionsCollection onecol = ASTRO.SpecialFeatures.ASTROSpecialFeatures.Instance.GetASTROOptionsCollection(modelnumber, flashcode);
                if (onecol.ContainOptionID(63))
                    return false;
                return true;
            }
            return true;
        }

        /// <summary>
        /// To determine whether ASTRO 25 is supported
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool IsAstro25(IBLDocument doc)
        {
            // Same inputs as IsTypeII, but here a decoded option set without option ID 54 gives
            // false; missing or empty sets still give true.
            IRecSet VirtualRadioOptionsRecs = doc.Root.GetRecSetOfTopLevel("VirtualRadioOptions");
            IRecSet VirtualRadioModelRecs = doc.Root.GetRecSetOfTopLevel("VirtualRadioModel");
            if (VirtualRadioOptionsRecs != null && VirtualRadioModelRecs != null && VirtualRadioOptionsRecs.Children.Length != 0 && VirtualRadioModelRecs.Children.Length != 0)
            {
                string modelnumber = (VirtualRadioModelRecs[0].GetChild("RadInfoGeneralModelNumber_A8539") as IStrField).Value;
                string flashcode = (VirtualRadioOptionsRecs[0].GetChild("RadInfoFLASHportFLASHcode_A8132") as IStrField).Value;
                if (string.IsNullOrEmpty(modelnumber) || string.IsNullOrEmpty(flashcode))
                    return false;
                OptionsCollection onecol = ASTRO.SpecialFeatures.ASTROSpecialFeatures.Instance.GetASTROOptionsCollection(modelnumber, flashcode);
                if (!onecol.ContainOptionID(54))
                    return false;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Whether can add FNE set in set mode
        /// </summary>
        /// <param name="setName"></param>
        /// <param name="coverageType"></param>
        /// <param name="systemID"></param>
        /// <param name="homeWACNID"></param>
        /// <param name="allowSoftwareKey"></param>
        /// <returns></returns>
        public bool CanAddFNESetInSetModeWithInputData(string setName, int coverageType, int systemID, int homeWACNID, bool allowSoftwareKey)
        {
            //// initial value
            bool retVal = false;

            //// calculate the value of currently id and the id type
            int id = (coverageType == TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Value) ? homeWACNID : systemID;

            // ID 1 is accepted without asking the key manager, whichever of the two IDs was
            // chosen. Example: intra-WACN roaming with homeWACNID 1 returns true even when no key
            // is loaded.
            if (id == 1)
            {
                retVal = true;
            }
            else
            {
                // The key type follows the same coverage test as the ID; the third argument is the
                // negation of allowSoftwareKey.
                KeyType idType = ((coverageType == TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Value)) ? KeyType.TrunkingWACN : KeyType.TrunkingSystem;
                retVal = SystemKeyManagerFactory.Instance.GetSystemKeyManager().IsSystemKeyLoaded(id, idType, !allowSoftwareKey);
            }

            return retVal;
        }

        /// <summary>
        /// Whether can add FNE set in configuration mode
        /// </summary>
        /// <param name="recSet"></param>
        /// <param name="coverageType"></param>
        /// <param name="systemID"></param>
        /// <param name="homeWACNID"></param>
        /// <param name="allowSoftwareKey"></param>
        /// <returns></returns>
        public bool CanAddFNESetInConfigurationModeWithInputData(IRecSet recSet, int coverageType, int systemID, int homeWACNID, bool allowSoftwareKey)
        {
            //// initial value
            bool retVal = false;

            //// calculate the value of currently id and the id type
            int id = (coverageType == TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Value) ? homeWACNID : systemID;

            if (id == 1)
            {
                retVal = true;
            }
            else
            {
                KeyType idType = ((coverageType == TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Value)) ? KeyType.TrunkingWACN : KeyType.TrunkingSystem;
                
                // The lab-tool ASK flag defaults to false when the VirtualRadioOptions record or
                // its field is absent.
                IRecord virtualRadioOptionsRecord = recSet.GetRadioIdentityModelOptionRecord("VirtualRadioOptions");

                bool requiredInS1Configuration = false;
                if (virtualRadioOptionsRecord != null)
                {
                    IBoolField labtoolProductionFeatureASKLocked = virtualRadioOptionsRecord.GetField("RadInfoLabtoolQA01648ASKEnable_A37150") as IBoolField;

                    if (labtoolProductionFeatureASKLocked != null)
                    {
                        requiredInS1Configuration = labtoolProductionFeatureASKLocked.Value;
                    }
                }

                // The ASK-required flag comes from the Radios record, likewise false when absent.
                IRecord radiosRecord = recSet.GetRadioIdentityModelOptionRecord("Radios");

                bool isASKRequired = false;

                if (radiosRecord != null)
                {
                    IBoolField askRequiredField = radiosRecord.GetField("RadWideGeneralASKRequired_A37152") as IBoolField;
                    if (askRequiredField != null)
                    {
                        isASKRequired = askRequiredField.Value;
                    }
                }

                bool restrictKeyProdAllowed = false;

                // The restrict flag passed to the key manager is true when software keys are not
                // allowed, or when both flags above are true. Example: allowSoftwareKey true, ASK
                // required true, lab-tool flag false gives false; setting the lab-tool flag to
                // true gives true.
                if (allowSoftwareKey == false || (isASKRequired == true && requiredInS1Configuration == true))
                {
                    restrictKeyProdAllowed = true;
                }

                retVal = SystemKeyManagerFactory.Instance.GetSystemKeyManager().IsSystemKeyLoaded(id, idType, restrictKeyProdAllowed);
            }

            return retVal;
        }

        /// <summary>
        /// check ASK rule when scheduling a write job
        /// </summary>
        /// <param name="emRadioPair">emRadioPair</param>
        /// <param name="msg"></param>
        /// <returns> return "false" means violate the check </returns>
        public bool CheckASKRuleWhenScheduleWriteJob(KeyValuePair<APXRadio, Codeplug> emRadioPair, out string msg)
        {
            msg = string.Empty;
            // The codeplug is read as an APXCodeplug for its systems and ASK-required flag; a null
            // AskRequired counts as false.
            IList<APXRadioSystem> systems = (emRadioPair.Value as APXCodeplug).APXRadioSystems;

            /// this variables from Radio is used to true up "ASK Enabled", "AsK Limited" in our binary
            bool systemKeyRequired = (emRadioPair.Value as APXCodeplug).AskRequired ?? false;

            /// this variables depending on flashcode, it's fact, use to true up "ASK Enabled", "AsK Limited" in our binary
            OptionsCollection cfsOptions = OptionsCollection.DeserializeFromXML(emRadioPair.Value.CFS);
            // Option presence is taken from the CFS options serialized with the codeplug, not from
            // a document.
            bool systemKeyLimited = cfsOptions.GetOptionByID(32) != null;
            bool systemKeyEnabled = cfsOptions.GetOptionByID(33) != null;

            string codeplugversion = emRadioPair.Value.CodeplugVersion;

            foreach (APXRadioSystem system in systems)
            {
                /// for limited use cases
                if (system.SystemSubType != AstroSystemSubType.Astro25 && system.SystemSubType != AstroSystemSubType.TypeTwo)
                {
                    // Only ASTRO25 and Type II subtypes are checked; other systems are skipped.
                    continue;
                }

                // A null legacy-key flag counts as false.
                bool isLegacySoftwareKeyAllowed = system.FNE_AllowLegacySoftwareKey_RMOnlyField ?? false;
                KeyType keyType = (system.CoverageType == TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Value) ? KeyType.TrunkingWACN : KeyType.TrunkingSystem;

                // Intra-WACN roaming uses the WACN ID, other coverage the system ID; a null ID
                // becomes 0.
                int idValue = (system.CoverageType == TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Value) ? (system.WacnId ?? 0) : (system.SystemId ?? 0);

                // The bit is true when the nullable field is true or null; only an explicit false
                // clears it.
                bool askenabledbit = system.TrkSysFeaturesRadioInhibit_A8833 != false;

                // The first system failing the rule sets the mismatch message and ends the scan;
                // with no systems, or all passing, the method returns true.
                if (CommonASK.SystemKeyHelper.CheckASKRuleWhenScheduleWriteJob(keyType, idValue, isLegacySoftwareKeyAllowed, systemKeyRequired, systemKeyEnabled, systemKeyLimited, codeplugversion, askenabledbit) == false)
                {

                    msg = RFResourceRepository.RFErrorResources.Radio_Configuration_ASKRule_Mismatch;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Whether the ASK is loaded for selected record.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public bool CheckWhetherSystemKeyLoaded4SelectedRecord(IRecord record)
        {
            // Records that are null, have no parent, or whose parent is not a record set are not
            // checked and pass.
            if (record == null || record.Parent == null || record.Parent is IRecSet == false)
            {
                return true;
            }

            // Only records of the four trunking system and personality sets are checked; any other
            // record passes.
            if (record.Parent.Name != "ASTRO25TrunkingSystem" && record.Parent.Name != "CommonTypeIITrunkingSystem"
                && record.Parent.Name != "ASTRO25TrunkingPersonality" && record.Parent.Name != "CommonTypeIITrunkingPersonality")
            {
                return true;
            }

            bool retVal = false;

            bool isLegacySoftwareKeyAllowed = false;
            KeyType keyType = KeyType.Unassigned;
            int keyID = 0;

            // When the basic ASK fields cannot be read, the result stays false.
            if (ASKConstraintsHelper.GetBasicASKFieldInformation(record, out isLegacySoftwareKeyAllowed, out keyType, out keyID) == true)
            {
                // System ID 1 passes without a key lookup only for the TrunkingSystem key type; a
                // WACN ID of 1 is still looked up.
                if (keyID == 1 && keyType == KeyType.TrunkingSystem)
                {
                    retVal = true;
                }
                else
                {
                    retVal = SystemKeyHelper.IsSystemKeyLoaded(keyID, keyType, isLegacySoftwareKeyAllowed);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Whether the ASK is loaded for selected record. used for read check page
        /// </summary>
        /// <param name="fneType"></param>
        /// <param name="allowLegacySoftwareKey"></param>
        /// <param name="coverageType"></param>
        /// <param name="systemID"></param>
        /// <param name="homeWACNID"></param>
        /// <returns></returns>
        public bool CheckWhetherSystemKeyLoaded4SelectedRecord_FromDBValue(string fneType, string allowLegacySoftwareKey, string coverageType, string systemID, string homeWACNID)
        {
            // Values arrive as strings; FNE types other than the two trunking ones pass without a
            // check.
            if (fneType != "CommonTypeIIFixedNetworkEquipment" && fneType != "ASTRO25FixedNetworkEquipment")
            {
                return true;
            }

            string id = string.Empty;
            KeyType keyType = KeyType.Unassigned;

            if (fneType == "CommonTypeIIFixedNetworkEquipment")
            {
                id = systemID;
                keyType = KeyType.TrunkingSystem;
            }
            else if (fneType == "ASTRO25FixedNetworkEquipment")
            {
                // The coverage type string is compared with the intra-WACN roaming key; any other
                // value, including an empty one, selects the system ID.
                if (coverageType != TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Key)
                {
                    id = systemID;
                    keyType = KeyType.TrunkingSystem;
                }
                else
                {
                    id = homeWACNID;
                    keyType = KeyType.TrunkingWACN;
                }
            }

            int value = 0;
            bool isLegacy = true;
            // A value that does not parse leaves 0, which is then looked up as ID 0.
            Int32.TryParse(id, out value);
            // Only "true" in any letter case allows the legacy key; every other string disallows
            // it.
            isLegacy = allowLegacySoftwareKey.ToUpperInvariant() == "TRUE";

            if (value == 1 && keyType == KeyType.TrunkingSystem)
            {
                return true;
            }
            else
            {
                return SystemKeyHelper.IsSystemKeyLoaded(value, keyType, isLegacy);
            }
        }

        /// <summary>
        /// Gets the ASTROOptionsCollection.
        /// </summary>
        /// <param name="modelNumber">the model number.</param>
        /// <param name="flashCode">the flash code</param>
        /// <returns>The ASTRO options collection.</returns>
        public OptionsCollection Get_ASTRO_OptionsCollection(string modelNumber, string flashCode)
        {
            // Pass-through to the shared option decoder that IsConventionalOnly, IsTypeII and
            // IsAstro25 also use.
            return ASTRO.SpecialFeatures.ASTROSpecialFeatures.Instance.GetASTROOptionsCollection(modelNumber, flashCode);
        }

        #region Upgrade
        /// <summary>
        /// This API is used to upgrade codeplug version
        /// </summary>
        /// <param name="EMRadio">Source EMRadio</param>
        /// <returns>Target EMRadio</returns>
        public KeyValuePair<Radio, Codeplug> UpgradeCodeplugVersion(KeyValuePair<Radio, Codeplug> EMRadio)
        {
            // Produces a new radio/codeplug pair, passing the given pair as the source.
            return RadioData_Operations.SingleInstance.GenerateNewEMRadioByAnotherRadio(EMRadio);
        }
        #endregion

        /// <summary>
        /// Maps availability and use to a status and adds it: available with used null gives
        /// NotAvailableNotSelected, available and used gives OK, available and unused gives
        /// WarningUnselected, and not available but used gives NotAvailableSelected with its
        /// mismatch flag set. Not available with used false or null adds nothing.
        /// </summary>
        private void AddRadioExtendedFeature(string featureName, bool available, bool? used, List<BLFeatureOption> features)
        {
            RadioFeatureStatus productionFlag;

            bool isMismatch = false;

            if (available && !used.HasValue)
            {
                productionFlag = RadioFeatureStatus.NotAvailableNotSelected;
            }
            else if (available && used.HasValue && used.Value)
            {
                productionFlag = RadioFeatureStatus.OK;
            }
            else if (available && used.HasValue && !used.Value)
            {
                productionFlag = RadioFeatureStatus.WarningUnselected;
            }
            else if (!available && used.HasValue && used.Value)
            {
                productionFlag = RadioFeatureStatus.NotAvailableSelected;
                isMismatch = true;
            }
            else
            {
                return;
            }

            BLFeatureOption feature = new BLFeatureOption() { FeatureName = featureName, FeatureStatus = productionFlag, IsMismatchNeedFix = isMismatch };
            features.Add(feature);
        }

        /// <summary>
        /// Check whether radio can load codeplug with different Model Number/Flashcode
        /// </summary>
        /// <param name="srcModelNumber">Read radio's model number</param>
        /// <param name="srcFlashcode">Read radio's flashcode</param>
        /// <param name="srcAvailablePCI">Read radio's weakness selection</param>
        /// <param name="tgtModelNumber">Target radio's model number</param>
        /// <param name="tgtPurchasedFlashcode">Target radio's purchased flashcode</param>
        /// <param name="tgtAvailablePCI">Target radio's weakness selection</param>
        /// <param name="pid">Read's radio Parameter ID. When it's applied to radio, it will use this parameter to map to support configuration list</param>
        /// <param name="errorCode">Return error code for special tiering  5.7-5.10</param>
        /// <returns>Whether the configuration is defined to  be load to target radio.</returns>
        public bool CanApplyConfiguration(string srcModelNumber, string srcFlashcode, HOption[] srcAvailablePCI,
                string tgtModelNumber, string tgtPurchasedFlashcode, HOption[] tgtAvailablePCI, int pid, out int errorCode)
        {
            // Starts false so that missing inputs return false; errorCode stays 0 in that case,
            // the same value as success.
            bool retVal = false;
            errorCode = 0;//correct return value;

            if (string.IsNullOrEmpty(srcModelNumber) || string.IsNullOrEmpty(srcFlashcode)
                || string.IsNullOrEmpty(tgtModelNumber) || string.IsNullOrEmpty(tgtPurchasedFlashcode))
            {
                return retVal;
            }

            // The flashcode table is disposed when the checks finish.
            using(FlashcodeTable flashTable = new FlashcodeTable(ProductFamily.ASTROAPX))
            {
                // Portable or mobile is decided from the target model number and selects the
                // option codes for the trunking and SmartZone checks.
                bool isPortable = RadioFeatures.Utility.UtilityMack.IsPortable(tgtModelNumber);

                // The band check runs first; each later check runs only while every earlier one
                // passed, so errorCode holds the code of the first failing check. Example: bands
                // pass and XE fails gives 2382, and no further check runs.
                retVal = AllowBand(flashTable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                if (!retVal)
                {
                    errorCode = 2381;
                }

                // GetSupportedBand re-initializes the table for each model it reads, leaving it on
                // the target model; this resets it to the source model, so both flashcodes in the
                // option checks below are looked up in the source model's table.
                flashTable.InitTable(srcModelNumber);

                if (retVal)
                {
                    retVal = AllowXERadio(flashTable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2382;
                    }
                }

                if (retVal)
                {
                    retVal = AllowMotorcycle(flashTable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2383;
                    }
                }

                if (retVal)
                {
                    retVal = AllowLiRadio(flashTable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2384;
                    }
                }

                if (retVal)
                {
                    retVal = AllowP25CommonAirRadio(flashTable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2385;
                    }
                }


                if (retVal)
                {
                    retVal = AllowTrunkingCapability(flashTable, isPortable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2386;
                    }
                }

                if (retVal)
                {
                    retVal = AllowSmartZone(flashTable, isPortable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2387;
                    }
                }

                if (retVal)
                {
                    retVal = AllowSOLNERELEmergency(flashTable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2388;
                    }
                }

                if (retVal)
                {
                    retVal = AllowDisplayAndKeypadRadio(flashTable, srcModelNumber, srcFlashcode, tgtModelNumber, tgtPurchasedFlashcode);
                    if (!retVal)
                    {
                        errorCode = 2389;
                    }
                }

                if (retVal)
                {
                    // From here on the checks compare PCI option arrays rather than flashcodes and
                    // do not use the table.
                    retVal = AllowPCIUltraLowPower(srcAvailablePCI, tgtAvailablePCI);
                    if (!retVal)
                    {
                        errorCode = 2390;
                    }
                }

                if (retVal)
                {
                    retVal = AllowPCIAPX6000P25Radio(srcAvailablePCI, tgtAvailablePCI);
                    if (!retVal)
                    {
                        errorCode = 2391;
                    }
                }


                if (retVal)
                {
                    retVal = AllowPCIAPX2KnobControl(srcAvailablePCI, tgtAvailablePCI);
                    if (!retVal)
                    {
                        errorCode = 2392;
                    }
                }

                if (retVal)
                {
                    retVal = AllowPCIDisableEncryption(srcAvailablePCI, tgtAvailablePCI);
                    if (!retVal)
                    {
                        errorCode = 2393;
                    }
                }

                if (retVal)
                {
                    retVal = AllowPCIMaritimeRadioSoftware(srcAvailablePCI, tgtAvailablePCI);
                    if (!retVal)
                    {
                        errorCode = 2394;
                    }
                }

                if (retVal)
                {
                    retVal = AllowPCIExtendedUHFR1(srcAvailablePCI, tgtAvailablePCI);
                    if (!retVal)
                    {
                        errorCode = 2395;
                    }
                }

                if (retVal)
                {
                    // Checked last, and only for pid 8; other pids pass.
                    retVal = AllowPCIRegioForSolderMac(pid, srcAvailablePCI, tgtAvailablePCI);
                    if (!retVal)
                    {
                        errorCode = 2396;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Every band supported by the source must also be supported by the target; extra target
        /// bands are allowed. Example: source {X} and target {X, Y} pass; source {X, Y} and target
        /// {X} fail.
        /// </summary>
        private bool AllowBand(FlashcodeTable flashTable,
            string srcModelNumber, string srcFlashcode, string tgtModelNumber, string tgtPurchasedFlashcode)
        {
            string[] srcBand = GetSupportedBand(flashTable, srcModelNumber, srcFlashcode);
            string[] tgtBand = GetSupportedBand(flashTable, tgtModelNumber, tgtPurchasedFlashcode);

            foreach (string band in srcBand)
            {
                if (!tgtBand.Contains(band))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Lists the names of the BandName values whose options are enabled in the flashcode.
        /// Calling InitTable here changes the shared table's model, which CanApplyConfiguration
        /// resets afterward.
        /// </summary>
        private string[] GetSupportedBand(FlashcodeTable flashTable, string modelNumber, string flashCode)
        {
            List<string> bandsList = new List<string>();
            flashTable.InitTable(modelNumber);
            bool isExcludedCode = false;

            foreach (string bandName in System.Enum.GetNames(typeof(BandOptionHelper.BandName)))
            {
                BandOptionHelper.BandName band = (BandOptionHelper.BandName)System.Enum.Parse(typeof(BandOptionHelper.BandName), bandName);
                bool isPortable = RadioFeatures.Utility.UtilityMack.IsPortable(modelNumber);

                bool primaryEnabled = flashTable.IsOptionEnabledInFlashcode(BandOptionHelper.GetPrimaryBandOption(band, isPortable), flashCode, ref isExcludedCode);
                bool secondaryEnabled = flashTable.IsOptionEnabledInFlashcode(BandOptionHelper.GetSecondaryBandOption(band, isPortable), flashCode, ref isExcludedCode);
                bool isSupported;

                bool dualBandSupported = flashTable.IsOptionEnabledInFlashcode(BandOptionHelper.GetDualBandOption(isPortable), flashCode, ref isExcludedCode);

                // With the dual-band option enabled, a band counts when its primary or secondary
                // option is enabled; without it, only the primary option counts. Example: a band
                // with only its secondary option enabled counts only on a dual-band flashcode.
                if (dualBandSupported)
                {
                    isSupported = primaryEnabled || secondaryEnabled;
                    if (isSupported)
                    {
                        bandsList.Add(band.ToString());
                    }
                }
                else
                {
                    isSupported = primaryEnabled;
                    if (isSupported)
                    {
                        bandsList.Add(band.ToString());
                    }
                }
            }

            return bandsList.ToArray();
        }

        private bool AllowXERadio(FlashcodeTable flashTable, string srcModelNumber, string srcFlashcode, string tgtModelNumber, string tgtPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            // XE, motorcycle, SOLNEREL emergency and display-and-keypad options must match exactly
            // on both radios: both present or both absent.
            return flashTable.IsOptionEnabledInFlashcode(OptionXE, srcFlashcode, ref isExcludedCode)
                == flashTable.IsOptionEnabledInFlashcode(OptionXE, tgtPurchasedFlashcode, ref isExcludedCode);
        }

        private bool AllowMotorcycle(FlashcodeTable flashTable, string srcModelNumber, string srcFlashcode, string tgtModelNumber, string targetPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            return flashTable.IsOptionEnabledInFlashcode(OptionMotorcycle, srcFlashcode, ref isExcludedCode) ==
                flashTable.IsOptionEnabledInFlashcode(OptionMotorcycle, targetPurchasedFlashcode, ref isExcludedCode);
        }

        private bool AllowLiRadio(FlashcodeTable flashTable, string sourceModelNumber, string sourceFlashcode, string targetModelNumber, string targetPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            // Fails only when the target has the option and the source lacks it; a source with the
            // option and a target without it passes.
            if (!flashTable.IsOptionEnabledInFlashcode(OptionAPXLiRadio, sourceFlashcode, ref isExcludedCode)
                && flashTable.IsOptionEnabledInFlashcode(OptionAPXLiRadio, targetPurchasedFlashcode, ref isExcludedCode))
            {
                return false;
            }

            return true;
        }

        private bool AllowP25CommonAirRadio(FlashcodeTable flashTable, string sourceModelNumber, string sourceFlashcode, string targetModelNumber, string targetPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            // Same one-way rule as AllowLiRadio, for the common-air option.
            if (!flashTable.IsOptionEnabledInFlashcode(OptionP25CommonAir, sourceFlashcode, ref isExcludedCode)
                && flashTable.IsOptionEnabledInFlashcode(OptionP25CommonAir, targetPurchasedFlashcode, ref isExcludedCode))
            {
                return false;
            }

            return true;
        }

        private bool AllowTrunkingCapability(FlashcodeTable flashTable, bool isPortable,
            string sourceModelNumber, string sourceFlashcode, string targetModelNumber, string targetPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            // When the source has the SmartZone or SmartNet option (portable or mobile variant),
            // the target needs at least one of the two; a source with neither passes.
            if (flashTable.IsOptionEnabledInFlashcode(isPortable ? OptionSmartZoneP : OptionSmartZoneM, sourceFlashcode, ref isExcludedCode)
                || flashTable.IsOptionEnabledInFlashcode(isPortable ? OptionSmartNetP : OptionSmartNetM, sourceFlashcode, ref isExcludedCode))
            {
                if (!flashTable.IsOptionEnabledInFlashcode(isPortable ? OptionSmartZoneP : OptionSmartZoneM, targetPurchasedFlashcode, ref isExcludedCode)
                    && !flashTable.IsOptionEnabledInFlashcode(isPortable ? OptionSmartNetP : OptionSmartNetM, targetPurchasedFlashcode, ref isExcludedCode))
                {
                    return false;
                }
            }

            return true;
        }

        private bool AllowSmartZone(FlashcodeTable flashTable, bool isPortable,
            string sourceModelNumber, string sourceFlashcode, string targetModelNumber, string targetPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            // A source with SmartZone fails against a target with SmartNet, even when the target
            // also has SmartZone; a source without SmartZone passes.
            if (flashTable.IsOptionEnabledInFlashcode(isPortable ? OptionSmartZoneP : OptionSmartZoneM, sourceFlashcode, ref isExcludedCode))
            {
                if (flashTable.IsOptionEnabledInFlashcode(isPortable ? OptionSmartNetP : OptionSmartNetM, targetPurchasedFlashcode, ref isExcludedCode))
                {
                    return false;
                }
            }

            return true;
        }

        private bool AllowSOLNERELEmergency(FlashcodeTable flashTable, string sourceModelNumber, string sourceFlashcode, string targetModelNumber, string targetPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            return flashTable.IsOptionEnabledInFlashcode(OptionSOLNERELEmergency, sourceFlashcode, ref isExcludedCode) ==
                flashTable.IsOptionEnabledInFlashcode(OptionSOLNERELEmergency, targetPurchasedFlashcode, ref isExcludedCode);
        }

        private bool AllowDisplayAndKeypadRadio(FlashcodeTable flashTable, string sourceModelNumber, string sourceFlashcode, string targetModelNumber, string targetPurchasedFlashcode)
        {
            bool isExcludedCode = false;
            return flashTable.IsOptionEnabledInFlashcode(OptionDisplayAndKeypad, sourceFlashcode, ref isExcludedCode) ==
                flashTable.IsOptionEnabledInFlashcode(OptionDisplayAndKeypad, targetPurchasedFlashcode, ref isExcludedCode);
        }

        private bool AllowPCIUltraLowPower(HOption[] srcAvailablePCI, HOption[] tgtAvailablePCI)
        {
            // The PCI checks match by option tag and take the first match; this one and the next
            // three pass only when both arrays hold the tag or neither does.
            HOption srcUltimateLowPowerRadio = srcAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "H553");
            HOption tgtUltimateLowPowerRadio = tgtAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "H553");

            return (srcUltimateLowPowerRadio != null && tgtUltimateLowPowerRadio != null)
                || (srcUltimateLowPowerRadio == null && tgtUltimateLowPowerRadio == null);
        }

        private bool AllowPCIAPX6000P25Radio(HOption[] srcAvailablePCI, HOption[] tgtAvailablePCI)
        {
            HOption srcAPX6000P25Radio = srcAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA03701");
            HOption tgtAPX6000P25Radio = tgtAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA03701");

            return (srcAPX6000P25Radio != null && tgtAPX6000P25Radio != null)
                || (srcAPX6000P25Radio == null && tgtAPX6000P25Radio == null);
        }

        private bool AllowPCIAPX2KnobControl(HOption[] srcAvailablePCI, HOption[] tgtAvailablePCI)
        {
            HOption srcAPX2KnobControl = srcAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA04865");
            HOption tgtAPX2KnobControl = tgtAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA04865");

            return (srcAPX2KnobControl != null && tgtAPX2KnobControl != null)
                || (srcAPX2KnobControl == null && tgtAPX2KnobControl == null);
        }

        private bool AllowPCIDisableEncryption(HOption[] srcAvailablePCI, HOption[] tgtAvailablePCI)
        {
            HOption srcDisableEncryption = srcAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA05751");
            HOption tgtDisableEncryption = tgtAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA05751");

            return (srcDisableEncryption != null && tgtDisableEncryption != null)
                || (srcDisableEncryption == null && tgtDisableEncryption == null);
        }

        private bool AllowPCIMaritimeRadioSoftware(HOption[] srcAvailablePCI, HOption[] tgtAvailablePCI)
        {
            HOption srcMaritimeCapable = srcAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "GA01033");
            HOption tgtMaritimeCapable = tgtAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "GA01033");

            // One-way rule, the reverse of the flashcode Li check: a source holding the tag needs
            // it on the target, and a source without it always passes.
            if (srcMaritimeCapable != null)
            {
                return tgtMaritimeCapable != null;
            }
            else
            {
                return true; //tgt contains but src doesn't contain
            }
        }

        private bool AllowPCIExtendedUHFR1(HOption[] srcAvailablePCI, HOption[] tgtAvailablePCI)
        {
            HOption srcExtendedUHFR1 = srcAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA03055");
            HOption tgtExtendedUHFR1 = tgtAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "QA03055");

            // Same one-way rule as the maritime check, for its own tag; the same tag also takes
            // part in the pid 8 check below.
            if (srcExtendedUHFR1 != null)
            {
                return tgtExtendedUHFR1 != null;
            }
            else
            {
                return true; // tgt contains but src doesn't contain
            }
        }

        private bool AllowPCIRegioForSolderMac(int pid, HOption[] srcAvailablePCI, HOption[] tgtAvailablePCI)
        {
            if (pid == 8)
            {
                // Each side takes the first option tagged with either of the two tags, so when an
                // array holds both, the earlier one decides.
                HOption srcAFZ932A23910 = srcAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "H17" || r.OptionTag == "QA03055");
                HOption tgtAFZ932A23910 = tgtAvailablePCI.FirstOrDefault<HOption>(r => r.OptionTag == "H17" || r.OptionTag == "QA03055");

                // Both absent passes; both present passes only with the same tag. Example: source
                // H17 and target QA03055 fail; one side with a tag and the other without also
                // fails.
                return (srcAFZ932A23910 != null && tgtAFZ932A23910 != null && srcAFZ932A23910.OptionTag == tgtAFZ932A23910.OptionTag)
                || (srcAFZ932A23910 == null && tgtAFZ932A23910 == null);
            }
            else
            {
                return true; // pid != 8
            }
        }
    }
}
