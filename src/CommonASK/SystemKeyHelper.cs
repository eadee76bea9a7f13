using ASK.Interface;

namespace CommonASK
{
    /// <summary>
    /// The system key rules that the operations share.
    /// </summary>
    public static class SystemKeyHelper
    {
        /// <summary>
        /// Whether the key is loaded; without legacy software keys only production keys count.
        /// </summary>
        public static bool IsSystemKeyLoaded(int id, KeyType type, bool isLegacySoftwareKeyAllowed)
        {
            return SystemKeyManagerFactory.Instance.GetSystemKeyManager().IsSystemKeyLoaded(id, type, !isLegacySoftwareKeyAllowed);
        }

        /// <summary>
        /// A write job passes when the radio has neither ASK option, the system's ASK bit is off,
        /// or it is trunking system ID 1; otherwise the system's key must be loaded, a production
        /// key when the radio requires one.
        /// </summary>
        public static bool CheckASKRuleWhenScheduleWriteJob(KeyType type, int id, bool isLegacySoftwareKeyAllowed, bool systemKeyRequired, bool systemKeyEnabled, bool systemKeyLimited, string codeplugVersion, bool askEnabledBit)
        {
            if ((!systemKeyEnabled && !systemKeyLimited) || !askEnabledBit || (id == 1 && type == KeyType.TrunkingSystem))
            {
                return true;
            }

            return IsSystemKeyLoaded(id, type, isLegacySoftwareKeyAllowed && !systemKeyRequired);
        }
    }
}
