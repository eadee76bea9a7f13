using System.Globalization;

namespace ASTRO.ModelTiering.Special
{
    /// <summary>
    /// The option codes that enable each frequency band.
    /// </summary>
    public static class BandOptionHelper
    {
        /// <summary>
        /// The frequency bands that options enable.
        /// </summary>
        public enum BandName
        {
            /// <summary>
            /// VHF.
            /// </summary>
            VHF,

            /// <summary>
            /// UHF range 1.
            /// </summary>
            UHF1,

            /// <summary>
            /// UHF range 2.
            /// </summary>
            UHF2,

            /// <summary>
            /// 700 and 800 MHz.
            /// </summary>
            Band700800,

            /// <summary>
            /// 900 MHz.
            /// </summary>
            Band900
        }

        /// <summary>
        /// The option that makes the band the primary one, e.g. QA05101 for a portable's VHF.
        /// </summary>
        public static string GetPrimaryBandOption(BandName band, bool isPortable)
        {
            return GetBandOption(5101, band, isPortable);
        }

        /// <summary>
        /// The option that makes the band the secondary one, e.g. GA05111 for a mobile's VHF.
        /// </summary>
        public static string GetSecondaryBandOption(BandName band, bool isPortable)
        {
            return GetBandOption(5111, band, isPortable);
        }

        /// <summary>
        /// The option that lets a radio use a secondary band.
        /// </summary>
        public static string GetDualBandOption(bool isPortable)
        {
            return isPortable ? "QA00845" : "GA00845";
        }

        private static string GetBandOption(int firstNumber, BandName band, bool isPortable)
        {
            return (isPortable ? "QA" : "GA") + (firstNumber + (int)band).ToString("D5", CultureInfo.InvariantCulture);
        }
    }
}
