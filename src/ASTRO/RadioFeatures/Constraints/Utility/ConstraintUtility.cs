using ASTRO.ModelTiering.Special;
using ASTRO.RadioFeatures.Utility;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.CommonDBConstants;

namespace ASTRO.RadioFeatures.Constraints.Utility
{
    /// <summary>
    /// The frequency ranges of the bands, in MHz with both bounds included, and which bands a
    /// radio's options support. The ranges are the same whatever radio-wide record is passed.
    /// </summary>
    public static class ConstraintUtility
    {
        /// <summary>
        /// The bands a channel can be in; the order matches the names the DVRS export writes.
        /// </summary>
        public enum FrequencyBand
        {
            /// <summary>
            /// More than one band, or none.
            /// </summary>
            MultiBand,

            /// <summary>
            /// 136-174 MHz.
            /// </summary>
            VHF,

            /// <summary>
            /// 380-470 MHz.
            /// </summary>
            UHF1,

            /// <summary>
            /// 450-520 MHz.
            /// </summary>
            UHF2,

            /// <summary>
            /// 700 MHz.
            /// </summary>
            Band700,

            /// <summary>
            /// 800 MHz.
            /// </summary>
            Band800,

            /// <summary>
            /// 900 MHz.
            /// </summary>
            Band900
        }

        /// <summary>
        /// 136-174 MHz.
        /// </summary>
        public static bool IsVHFRxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 136m, 174m);
        }

        /// <summary>
        /// 136-174 MHz.
        /// </summary>
        public static bool IsVHFTxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 136m, 174m);
        }

        /// <summary>
        /// 380-470 MHz.
        /// </summary>
        public static bool IsUHF1RxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 380m, 470m);
        }

        /// <summary>
        /// 380-470 MHz.
        /// </summary>
        public static bool IsUHF1TxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 380m, 470m);
        }

        /// <summary>
        /// 450-520 MHz.
        /// </summary>
        public static bool IsUHF2RxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 450m, 520m);
        }

        /// <summary>
        /// 450-520 MHz.
        /// </summary>
        public static bool IsUHF2TxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 450m, 520m);
        }

        /// <summary>
        /// 764-776 MHz.
        /// </summary>
        public static bool Is700MHzRxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 764m, 776m);
        }

        /// <summary>
        /// 764-776 or 794-806 MHz.
        /// </summary>
        public static bool Is700MHzTxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 764m, 776m) || IsInRange(frequency, 794m, 806m);
        }

        /// <summary>
        /// 851-870 MHz.
        /// </summary>
        public static bool Is800MHzRxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 851m, 870m);
        }

        /// <summary>
        /// 806-825 or 851-870 MHz.
        /// </summary>
        public static bool Is800MHzTxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 806m, 825m) || IsInRange(frequency, 851m, 870m);
        }

        /// <summary>
        /// 935-941 MHz.
        /// </summary>
        public static bool Is900MHzRxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 935m, 941m);
        }

        /// <summary>
        /// 896-902 or 935-941 MHz.
        /// </summary>
        public static bool Is900MHzTxFrequency(decimal frequency, IRecord radioWideRecord)
        {
            return IsInRange(frequency, 896m, 902m) || IsInRange(frequency, 935m, 941m);
        }

        /// <summary>
        /// Whether the first channel above the base frequency, at the spacing in kHz, is a VHF
        /// receive frequency.
        /// </summary>
        public static bool IsNextToVHFRxFrequency(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return IsVHFRxFrequency(baseFrequency + spacing / 1000m, radioWideRecord);
        }

        /// <summary>
        /// Whether the first channel above the base frequency is a UHF range 1 receive frequency.
        /// </summary>
        public static bool IsNextToUHF1RxFrequency(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return IsUHF1RxFrequency(baseFrequency + spacing / 1000m, radioWideRecord);
        }

        /// <summary>
        /// Whether the first channel above the base frequency is a UHF range 2 receive frequency.
        /// </summary>
        public static bool IsNextToUHF2RxFrequency(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return IsUHF2RxFrequency(baseFrequency + spacing / 1000m, radioWideRecord);
        }

        /// <summary>
        /// Whether the first channel above the base frequency is in UHF range 1 and not in range 2.
        /// </summary>
        public static bool IsNextToUHF1RxFrequencyWithoutUHF2(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return IsNextToUHF1RxFrequency(baseFrequency, spacing, radioWideRecord) && !IsNextToUHF2RxFrequency(baseFrequency, spacing, radioWideRecord);
        }

        /// <summary>
        /// Whether the first channel above the base frequency is in UHF range 2 and not in range 1.
        /// </summary>
        public static bool IsNextToUHF2RxFrequencyWithoutUHF1(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return IsNextToUHF2RxFrequency(baseFrequency, spacing, radioWideRecord) && !IsNextToUHF1RxFrequency(baseFrequency, spacing, radioWideRecord);
        }

        /// <summary>
        /// Whether the first channel above the base frequency is a 700 MHz receive frequency.
        /// </summary>
        public static bool IsNextTo700MHzRxFrequency(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return Is700MHzRxFrequency(baseFrequency + spacing / 1000m, radioWideRecord);
        }

        /// <summary>
        /// Whether the first channel above the base frequency is an 800 MHz receive frequency.
        /// </summary>
        public static bool IsNextTo800MHzRxFrequency(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return Is800MHzRxFrequency(baseFrequency + spacing / 1000m, radioWideRecord);
        }

        /// <summary>
        /// Whether the first channel above the base frequency is a 900 MHz receive frequency.
        /// </summary>
        public static bool IsNextTo900MHzRxFrequency(decimal baseFrequency, decimal spacing, IRecord radioWideRecord)
        {
            return Is900MHzRxFrequency(baseFrequency + spacing / 1000m, radioWideRecord);
        }

        /// <summary>
        /// Whether the radio's flashcode enables VHF as its primary or secondary band.
        /// </summary>
        public static bool IsVHFSupported(IRecord optionRecord, IRecord modelRecord, IRecord radiosRecord)
        {
            return IsBandSupported(BandOptionHelper.BandName.VHF, modelRecord, optionRecord);
        }

        /// <summary>
        /// Whether the radio's flashcode enables UHF range 1; a null model record stands for the
        /// option record's document's model.
        /// </summary>
        public static bool IsUHF1Supported(IRecord modelRecord, IRecord optionRecord)
        {
            return IsBandSupported(BandOptionHelper.BandName.UHF1, modelRecord, optionRecord);
        }

        /// <summary>
        /// Whether the radio's flashcode enables UHF range 2.
        /// </summary>
        public static bool IsUHF2Supported(IRecord modelRecord, IRecord optionRecord)
        {
            return IsBandSupported(BandOptionHelper.BandName.UHF2, modelRecord, optionRecord);
        }

        /// <summary>
        /// Whether the radio's flashcode enables 700/800 MHz.
        /// </summary>
        public static bool Is7800MHzSupported(IRecord modelRecord, IRecord optionRecord)
        {
            return IsBandSupported(BandOptionHelper.BandName.Band700800, modelRecord, optionRecord);
        }

        /// <summary>
        /// Whether the radio's flashcode enables 900 MHz.
        /// </summary>
        public static bool Is900MHzSupported(IRecord modelRecord, IRecord optionRecord)
        {
            return IsBandSupported(BandOptionHelper.BandName.Band900, modelRecord, optionRecord);
        }

        private static bool IsInRange(decimal frequency, decimal low, decimal high)
        {
            return frequency >= low && frequency <= high;
        }

        /// <summary>
        /// The primary option of the band, or its secondary option together with the dual-band
        /// option, is enabled in the option record's flashcode for the model record's model number.
        /// </summary>
        private static bool IsBandSupported(BandOptionHelper.BandName band, IRecord modelRecord, IRecord optionRecord)
        {
            if (modelRecord == null)
            {
                modelRecord = optionRecord.GetRadioIdentityModelOptionRecord("VirtualRadioModel");
            }

            string modelNumber = (modelRecord.GetField("RadInfoGeneralModelNumber_A8539") as IStrField).Value;
            string flashcode = (optionRecord.GetField("RadInfoFLASHportFLASHcode_A8132") as IStrField).Value;
            bool isPortable = UtilityMack.IsPortable(modelNumber);
            bool isExcludedCode = false;
            using (FlashcodeTable flashTable = new FlashcodeTable(ProductFamily.ASTROAPX))
            {
                flashTable.InitTable(modelNumber);
                bool dualBandEnabled = flashTable.IsOptionEnabledInFlashcode(BandOptionHelper.GetDualBandOption(isPortable), flashcode, ref isExcludedCode);
                return flashTable.IsOptionEnabledInFlashcode(BandOptionHelper.GetPrimaryBandOption(band, isPortable), flashcode, ref isExcludedCode)
                    || (dualBandEnabled && flashTable.IsOptionEnabledInFlashcode(BandOptionHelper.GetSecondaryBandOption(band, isPortable), flashcode, ref isExcludedCode));
            }
        }
    }
}
