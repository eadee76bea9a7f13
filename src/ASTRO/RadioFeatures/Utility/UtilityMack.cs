using System;
using BL.Core.Interface;

namespace ASTRO.RadioFeatures.Utility
{
    /// <summary>
    /// Tells radio models apart by their model numbers.
    /// </summary>
    public static class UtilityMack
    {
        /// <summary>
        /// Portable model numbers start with "H".
        /// </summary>
        public static bool IsPortable(string modelNumber)
        {
            return modelNumber != null && modelNumber.StartsWith("H", StringComparison.Ordinal);
        }

        /// <summary>
        /// The all-band portables: the model record's model number starts with "H98".
        /// </summary>
        public static bool IsFreon(IRecord modelRecord)
        {
            return (modelRecord.GetField("RadInfoGeneralModelNumber_A8539") as IStrField).Value.StartsWith("H98", StringComparison.Ordinal);
        }
    }
}
