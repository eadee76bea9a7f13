namespace ASTRO.RadioFeatures.Caculate.CaculateResult
{
    /// <summary>
    /// Whether a radio feature is available and whether the codeplug selects it.
    /// </summary>
    public enum RadioFeatureStatus
    {
        /// <summary>
        /// Available and selected.
        /// </summary>
        OK,

        /// <summary>
        /// Available but not selected.
        /// </summary>
        WarningUnselected,

        /// <summary>
        /// Available, with no selection to make.
        /// </summary>
        NotAvailableNotSelected,

        /// <summary>
        /// Selected but not available.
        /// </summary>
        NotAvailableSelected
    }
}
