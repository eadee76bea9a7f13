using ASK.Interface;
using ASTRO.RadioFeatures.Consts;
using BL.Core.Interface;

namespace ASTRO.RadioFeatures.Constraints.ASKControl
{
    /// <summary>
    /// Reads the system key settings of trunking records.
    /// </summary>
    public static class ASKConstraintsHelper
    {
        /// <summary>
        /// From a trunking system or personality record to its FNE record: whether legacy software
        /// keys are allowed, and the key's type and ID (the home WACN ID for ASTRO 25 WACN
        /// roaming, else the system ID); false when a link is unassigned.
        /// </summary>
        public static bool GetBasicASKFieldInformation(INode node, out bool isLegacySoftwareKeyAllowed, out KeyType keyType, out int keyID)
        {
            isLegacySoftwareKeyAllowed = false;
            keyType = KeyType.Unassigned;
            keyID = 0;

            IRecord record = node as IRecord;
            IRefField systemRef = record.GetField("TrkPerGeneralSystem_A9237") as IRefField;
            if (systemRef != null)
            {
                record = systemRef.SelRecord;
                if (record == null)
                {
                    return false;
                }
            }

            IRecord fne = (record.GetField("TrkSysFixedNetworkEquipment_42165") as IRefField).SelRecord;
            if (fne == null)
            {
                return false;
            }

            isLegacySoftwareKeyAllowed = (fne.GetField("TrkSysGeneralAllowLegacySoftwareKey_A37151") as IBoolField).Value;
            IListField coverageType = fne.GetField("TrkSysGeneralCoverageType_A7782") as IListField;
            if (coverageType != null && coverageType.Value == TrkSysGeneralCoverageType_A7782_Lov.ID_INTRAWACNROAMING.Key)
            {
                keyType = KeyType.TrunkingWACN;
                keyID = (int)(fne.GetField("TrkSysGeneralHomeWACNID_A8205") as IIntegerField).Value;
            }
            else
            {
                keyType = KeyType.TrunkingSystem;
                keyID = (int)(fne.GetField("TrkSysGeneralSystemID_A9239") as IIntegerField).Value;
            }

            return true;
        }
    }
}
