using System;
using System.Collections.Generic;
using BL.Core.Interface;
using Pritatro.CommonCPS.Server.EntityModel;

namespace ASTRO.RadioFeatures.Utility
{
    /// <summary>
    /// Tells which extended features a radio has and which its codeplug uses.
    /// </summary>
    public static class PCIMack
    {
        /// <summary>
        /// One entry for each feature: its name, whether the radio's options hold it, whether the
        /// codeplug uses it (null when there is nothing to select) and whether it is always
        /// reported; null when the model number or the flashcode is empty.
        /// </summary>
        public static IList<Tuple<string, bool, bool?, bool>> EnumPCIsStatus(IBLDocument doc)
        {
            IRecord modelRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioModel");
            IRecord optionRecord = doc.Root.GetRadioIdentityModelOptionRecord("VirtualRadioOptions");
            string modelNumber = (modelRecord.GetField("RadInfoGeneralModelNumber_A8539") as IStrField).Value;
            string flashcode = (optionRecord.GetField("RadInfoFLASHportFLASHcode_A8132") as IStrField).Value;
            if (string.IsNullOrEmpty(modelNumber) || string.IsNullOrEmpty(flashcode))
            {
                return null;
            }

            OptionsCollection options = ASTRO.SpecialFeatures.ASTROSpecialFeatures.Instance.GetASTROOptionsCollection(modelNumber, flashcode);
            bool dvrsUsed = (doc.Root.GetRadioIdentityModelOptionRecord("DVRSWide").GetField("RadErgoWideDigitalVehicularRepeaterSystemDVRSHardwareEnable_A7911") as IBoolField).Value;
            bool askUsed = (optionRecord.GetField("RadInfoLabtoolQA01648ASKEnable_A37150") as IBoolField).Value;

            return new List<Tuple<string, bool, bool?, bool>>()
            {
                Tuple.Create("DVRS", options.ContainOptionID(76), (bool?)dvrsUsed, true),
                Tuple.Create("ASK", options.ContainOptionID(33), (bool?)askUsed, false),
                Tuple.Create("Display And Keypad", options.ContainOptionID(74), (bool?)null, true),
            };
        }
    }
}
