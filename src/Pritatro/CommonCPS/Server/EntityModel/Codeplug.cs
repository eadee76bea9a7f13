using System.Collections.Generic;

namespace Pritatro.CommonCPS.Server.EntityModel
{
    /// <summary>
    /// A radio's codeplug as stored.
    /// </summary>
    public class Codeplug
    {
        /// <summary>
        /// The codeplug's version, e.g. "R13.02.00".
        /// </summary>
        public string CodeplugVersion { get; set; }

        /// <summary>
        /// The radio's options, as the XML of an OptionsCollection.
        /// </summary>
        public string CFS { get; set; }

        /// <summary>
        /// Codeplug data as XML text, or null.
        /// </summary>
        public string Data { get; set; }
    }

    /// <summary>
    /// The codeplug of an APX radio, with its trunking systems.
    /// </summary>
    public class APXCodeplug : Codeplug
    {
        /// <summary>
        /// The radio's systems.
        /// </summary>
        public IList<APXRadioSystem> APXRadioSystems { get; set; }

        /// <summary>
        /// Whether the radio requires a system key; null when unknown.
        /// </summary>
        public bool? AskRequired { get; set; }
    }

    /// <summary>
    /// One system of an APX codeplug.
    /// </summary>
    public class APXRadioSystem
    {
        /// <summary>
        /// Conventional, ASTRO 25 or Type II.
        /// </summary>
        public Pritatro.CommonCPS.Server.CommonDBConstants.AstroSystemSubType SystemSubType { get; set; }

        /// <summary>
        /// Whether the FNE allows legacy software keys.
        /// </summary>
        public bool? FNE_AllowLegacySoftwareKey_RMOnlyField { get; set; }

        /// <summary>
        /// The FNE's coverage type, as its list value.
        /// </summary>
        public int? CoverageType { get; set; }

        /// <summary>
        /// The home WACN ID.
        /// </summary>
        public int? WacnId { get; set; }

        /// <summary>
        /// The system ID.
        /// </summary>
        public int? SystemId { get; set; }

        /// <summary>
        /// The system's radio inhibit flag, which is its ASK bit.
        /// </summary>
        public bool? TrkSysFeaturesRadioInhibit_A8833 { get; set; }
    }
}
