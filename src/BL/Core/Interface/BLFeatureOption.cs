using ASTRO.RadioFeatures.Caculate.CaculateResult;

namespace BL.Core.Interface
{
    /// <summary>
    /// The state of one extended feature of a radio.
    /// </summary>
    public class BLFeatureOption
    {
        /// <summary>
        /// The feature's display name.
        /// </summary>
        public string FeatureName { get; set; }

        /// <summary>
        /// Whether the feature is available and selected.
        /// </summary>
        public RadioFeatureStatus FeatureStatus { get; set; }

        /// <summary>
        /// Whether the codeplug selects a feature the radio lacks.
        /// </summary>
        public bool IsMismatchNeedFix { get; set; }
    }
}
