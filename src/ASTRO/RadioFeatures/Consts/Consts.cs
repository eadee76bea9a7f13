using System.Collections.Generic;

namespace ASTRO.RadioFeatures.Consts
{
    /// <summary>
    /// Names of the sets that the operations look up by a fixed name.
    /// </summary>
    public static class Names
    {
        /// <summary>
        /// The set of DVRS radio-wide settings.
        /// </summary>
        public const string DVRSWide = "DVRSWide";

        /// <summary>
        /// The set of contacts.
        /// </summary>
        public const string Contact = "Contact";
    }

    /// <summary>
    /// The field TrkSysGeneralHomeWACNID_A8205.
    /// </summary>
    public static class ASTRO25FixedNetworkEquipment_TrkSysGeneralHomeWACNID_A8205_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "TrkSysGeneralHomeWACNID_A8205";
    }

    /// <summary>
    /// The field TrkSysGeneralSystemID_A9239.
    /// </summary>
    public static class ASTRO25FixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "TrkSysGeneralSystemID_A9239";
    }

    /// <summary>
    /// The field UclAstro25TrkHotList_CallID_a00038.
    /// </summary>
    public static class ASTRO25TrunkingHotItem_UclAstro25TrkHotList_CallID_a00038_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclAstro25TrkHotList_CallID_a00038";
    }

    /// <summary>
    /// The field UclAstro25TrkHotList_ContactAlias_A00037.
    /// </summary>
    public static class ASTRO25TrunkingHotItem_UclAstro25TrkHotList_ContactAlias_A00037_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclAstro25TrkHotList_ContactAlias_A00037";
    }

    /// <summary>
    /// The field UclAstro25Trk_CustomizedHomeSystemID_A00016.
    /// </summary>
    public static class ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedHomeSystemID_A00016_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclAstro25Trk_CustomizedHomeSystemID_A00016";
    }

    /// <summary>
    /// The field UclAstro25Trk_CustomizedWACNID_A00015.
    /// </summary>
    public static class ASTRO25TrunkingIDList_UclAstro25Trk_CustomizedWACNID_A00015_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclAstro25Trk_CustomizedWACNID_A00015";
    }

    /// <summary>
    /// The field UclAstro25Trk_IndividualID_A00013.
    /// </summary>
    public static class ASTRO25TrunkingIDList_UclAstro25Trk_IndividualID_A00013_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclAstro25Trk_IndividualID_A00013";
    }

    /// <summary>
    /// The field UclAstro25Trk_SystemAlias_A00010.
    /// </summary>
    public static class ASTRO25TrunkingIDList_UclAstro25Trk_SystemAlias_A00010_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclAstro25Trk_SystemAlias_A00010";
    }

    /// <summary>
    /// The field TrkSysFixedNetworkEquipment_42165.
    /// </summary>
    public static class ASTRO25TrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "TrkSysFixedNetworkEquipment_42165";
    }

    /// <summary>
    /// The field TrkSysGeneralKeyofTrunkingSystem_A12658.
    /// </summary>
    public static class ASTRO25TrunkingSystem_TrkSysGeneralKeyofTrunkingSystem_A12658_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "TrkSysGeneralKeyofTrunkingSystem_A12658";
    }

    /// <summary>
    /// The field TrkSysGeneralSystemID_A9239.
    /// </summary>
    public static class CommonTypeIIFixedNetworkEquipment_TrkSysGeneralSystemID_A9239_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "TrkSysGeneralSystemID_A9239";
    }

    /// <summary>
    /// The field TrkSysFixedNetworkEquipment_42165.
    /// </summary>
    public static class CommonTypeIITrunkingSystem_TrkSysFixedNetworkEquipment_42165_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "TrkSysFixedNetworkEquipment_42165";
    }

    /// <summary>
    /// The field TrkSysGeneralKeyofTrunkingSystem_A12658.
    /// </summary>
    public static class CommonTypeIITrunkingSystem_TrkSysGeneralKeyofTrunkingSystem_A12658_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "TrkSysGeneralKeyofTrunkingSystem_A12658";
    }

    /// <summary>
    /// The field UclGen_ContactAlias_A00009.
    /// </summary>
    public static class Contact_UclGen_ContactAlias_A00009_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclGen_ContactAlias_A00009";
    }

    /// <summary>
    /// The field UclT2TrkHotList_CallID_A00041.
    /// </summary>
    public static class TypeIITrunkingHotItem_UclT2TrkHotList_CallID_A00041_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclT2TrkHotList_CallID_A00041";
    }

    /// <summary>
    /// The field UclT2TrkHotList_ContactAlias_A00040.
    /// </summary>
    public static class TypeIITrunkingHotItem_UclT2TrkHotList_ContactAlias_A00040_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclT2TrkHotList_ContactAlias_A00040";
    }

    /// <summary>
    /// The field UclT2Trk_CustomizedSystemID_A00021.
    /// </summary>
    public static class TypeIITrunkingIDList_UclT2Trk_CustomizedSystemID_A00021_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclT2Trk_CustomizedSystemID_A00021";
    }

    /// <summary>
    /// The field UclT2Trk_IndividualID_A00019.
    /// </summary>
    public static class TypeIITrunkingIDList_UclT2Trk_IndividualID_A00019_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclT2Trk_IndividualID_A00019";
    }

    /// <summary>
    /// The field UclT2Trk_SystemAlias_A00017.
    /// </summary>
    public static class TypeIITrunkingIDList_UclT2Trk_SystemAlias_A00017_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclT2Trk_SystemAlias_A00017";
    }

    /// <summary>
    /// The field UclContactAlias_A00001.
    /// </summary>
    public static class UnifiedCallList_UclContactAlias_A00001_Field
    {
        /// <summary>
        /// The field's ID.
        /// </summary>
        public const string ID = "UclContactAlias_A00001";
    }

    /// <summary>
    /// The child set ASTRO25TrunkingHotItem of the set ASTRO25TrunkingHotList.
    /// </summary>
    public static class ASTRO25TrunkingHotList_ASTRO25TrunkingHotItem_A00035_GroupItem
    {
        /// <summary>
        /// The child set's name.
        /// </summary>
        public const string Name = "ASTRO25TrunkingHotItem";
    }

    /// <summary>
    /// The child set ASTRO25TrunkingIDList of the set Contact.
    /// </summary>
    public static class Contact_ASTRO25TrunkingIDList_A12361_GroupItem
    {
        /// <summary>
        /// The child set's name.
        /// </summary>
        public const string Name = "ASTRO25TrunkingIDList";
    }

    /// <summary>
    /// The child set TypeIITrunkingIDList of the set Contact.
    /// </summary>
    public static class Contact_TypeIITrunkingIDList_A12365_GroupItem
    {
        /// <summary>
        /// The child set's name.
        /// </summary>
        public const string Name = "TypeIITrunkingIDList";
    }

    /// <summary>
    /// The child set TypeIITrunkingHotItem of the set TypeIITrunkingHotList.
    /// </summary>
    public static class TypeIITrunkingHotList_TypeIITrunkingHotItem_A00039_GroupItem
    {
        /// <summary>
        /// The child set's name.
        /// </summary>
        public const string Name = "TypeIITrunkingHotItem";
    }

    /// <summary>
    /// Keys of the list field CnvPerRxOptionsRxVoiceSignalType_A9044 with their codeplug values.
    /// </summary>
    public static class CnvPerRxOptionsRxVoiceSignalType_A9044_Lov
    {
        /// <summary>
        /// The key ID_ASTRO.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_ASTRO = new KeyValuePair<string, int>("ID_ASTRO", 1);
    }

    /// <summary>
    /// Keys of the list field CnvPerSignalingRevertType_A8953 with their codeplug values.
    /// </summary>
    public static class CnvPerSignalingRevertType_A8953_Lov
    {
        /// <summary>
        /// The key ID_SELECTEDCHANNEL.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_SELECTEDCHANNEL = new KeyValuePair<string, int>("ID_SELECTEDCHANNEL", 0);

        /// <summary>
        /// The key ID_REVERTCHANNEL.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_REVERTCHANNEL = new KeyValuePair<string, int>("ID_REVERTCHANNEL", 1);
    }

    /// <summary>
    /// Keys of the list field RadWideTransmitPowerLevelsBandSplitOverride_A41064 with their codeplug values.
    /// </summary>
    public static class RadWideTransmitPowerLevelsBandSplitOverride_A41064_Lov
    {
        /// <summary>
        /// The key ID_UHFR1.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UHFR1 = new KeyValuePair<string, int>("ID_UHFR1", 1);

        /// <summary>
        /// The key ID_UHFR2.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UHFR2 = new KeyValuePair<string, int>("ID_UHFR2", 2);
    }

    /// <summary>
    /// Keys of the list field TrkEmerProfGeneralEmergencyTalkback_A9268 with their codeplug values.
    /// </summary>
    public static class TrkEmerProfGeneralEmergencyTalkback_A9268_Lov
    {
        /// <summary>
        /// The key ID_TACTICAL.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_TACTICAL = new KeyValuePair<string, int>("ID_TACTICAL", 0);

        /// <summary>
        /// The key ID_REVERT.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_REVERT = new KeyValuePair<string, int>("ID_REVERT", 1);
    }

    /// <summary>
    /// Keys of the list field TrkPerGeneralEmergencyRevertType_A41914 with their codeplug values.
    /// </summary>
    public static class TrkPerGeneralEmergencyRevertType_A41914_Lov
    {
        /// <summary>
        /// The key ID_SYSTEMREVERT.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_SYSTEMREVERT = new KeyValuePair<string, int>("ID_SYSTEMREVERT", 1);
    }

    /// <summary>
    /// Keys of the list field TrkSysGeneralCoverageType_A7782 with their codeplug values.
    /// </summary>
    public static class TrkSysGeneralCoverageType_A7782_Lov
    {
        /// <summary>
        /// The key ID_INTRAWACNROAMING.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_INTRAWACNROAMING = new KeyValuePair<string, int>("ID_INTRAWACNROAMING", 1);
    }

    /// <summary>
    /// Keys of the list field TrkSysGeneralTypeIIFrequencyBand_A12491 with their codeplug values.
    /// </summary>
    public static class TrkSysGeneralTypeIIFrequencyBand_A12491_Lov
    {
        /// <summary>
        /// The key ID_P_700800MHZ.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_P_700800MHZ = new KeyValuePair<string, int>("ID_P_700800MHZ", 0);

        /// <summary>
        /// The key ID_P_900MHZ.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_P_900MHZ = new KeyValuePair<string, int>("ID_P_900MHZ", 1);

        /// <summary>
        /// The key ID_VHF.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_VHF = new KeyValuePair<string, int>("ID_VHF", 2);

        /// <summary>
        /// The key ID_UHF1.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UHF1 = new KeyValuePair<string, int>("ID_UHF1", 3);

        /// <summary>
        /// The key ID_UHF2.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UHF2 = new KeyValuePair<string, int>("ID_UHF2", 4);
    }

    /// <summary>
    /// Keys of the reference field UclAstro25TrkHotList_CallID_a00038 with their codeplug values.
    /// </summary>
    public static class UclAstro25TrkHotList_CallID_a00038_Lov
    {
        /// <summary>
        /// The key ID_UNASSIGNED.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UNASSIGNED = new KeyValuePair<string, int>("ID_UNASSIGNED", 0);
    }

    /// <summary>
    /// Keys of the reference field UclAstro25TrkHotList_ContactAlias_A00037 with their codeplug values.
    /// </summary>
    public static class UclAstro25TrkHotList_ContactAlias_A00037_Lov
    {
        /// <summary>
        /// The key ID_UNASSIGNED.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UNASSIGNED = new KeyValuePair<string, int>("ID_UNASSIGNED", 0);
    }

    /// <summary>
    /// Keys of the reference field UclT2TrkHotList_CallID_A00041 with their codeplug values.
    /// </summary>
    public static class UclT2TrkHotList_CallID_A00041_Lov
    {
        /// <summary>
        /// The key ID_UNASSIGNED.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UNASSIGNED = new KeyValuePair<string, int>("ID_UNASSIGNED", 0);
    }

    /// <summary>
    /// Keys of the reference field UclT2TrkHotList_ContactAlias_A00040 with their codeplug values.
    /// </summary>
    public static class UclT2TrkHotList_ContactAlias_A00040_Lov
    {
        /// <summary>
        /// The key ID_UNASSIGNED.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_UNASSIGNED = new KeyValuePair<string, int>("ID_UNASSIGNED", 0);
    }

    /// <summary>
    /// Keys of the list field ZnChanCfgChannelsChannelType_A22241 with their codeplug values.
    /// </summary>
    public static class ZnChanCfgChannelsChannelType_A22241_Lov
    {
        /// <summary>
        /// The key ID_CNV.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_CNV = new KeyValuePair<string, int>("ID_CNV", 1);

        /// <summary>
        /// The key ID_TRK.
        /// </summary>
        public static readonly KeyValuePair<string, int> ID_TRK = new KeyValuePair<string, int>("ID_TRK", 0);
    }
}
