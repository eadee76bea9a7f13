using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using ASTRO.RadioFeatures.Utility;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;

namespace ASTRO.ModelTiering.Special
{
    /// <summary>
    /// Which flashcode bit enables which option, from FlashcodeTable.csv, for one product family
    /// and the portable or mobile type of the model given to InitTable.
    /// </summary>
    public class FlashcodeTable : IDisposable
    {
        private const int FamilyColumn = 0;
        private const int TypeColumn = 1;
        private const int BitColumn = 2;
        private const int CodeColumn = 3;
        private const int OptionIDColumn = 4;

        private static readonly string[][] allRows = LoadRows();

        private readonly ProductFamily productFamily;
        private List<string[]> rows = new List<string[]>();

        /// <summary>
        /// Holds no rows until InitTable is called.
        /// </summary>
        public FlashcodeTable(ProductFamily productFamily)
        {
            this.productFamily = productFamily;
        }

        /// <summary>
        /// Keeps the family's rows of the model's type: portable or mobile.
        /// </summary>
        public void InitTable(string modelNumber)
        {
            string type = UtilityMack.IsPortable(modelNumber) ? "P" : "M";
            this.rows = allRows.Where(r => r[FamilyColumn] == this.productFamily.ToString() && r[TypeColumn] == type).ToList();
        }

        /// <summary>
        /// Whether the flashcode sets the option's bit; an option the table does not keep sets
        /// isExcludedCode and counts as not enabled.
        /// </summary>
        public bool IsOptionEnabledInFlashcode(string optionCode, string flashcode, ref bool isExcludedCode)
        {
            string[] row = this.rows.FirstOrDefault(r => r[CodeColumn] == optionCode);
            if (row == null)
            {
                isExcludedCode = true;
                return false;
            }

            return IsBitSet(flashcode, int.Parse(row[BitColumn], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The kept options whose bit the flashcode sets.
        /// </summary>
        public OptionsCollection GetEnabledOptions(string flashcode)
        {
            OptionsCollection options = new OptionsCollection();
            foreach (string[] row in this.rows.Where(r => IsBitSet(flashcode, int.Parse(r[BitColumn], CultureInfo.InvariantCulture))))
            {
                options.Add(new HOption() { OptionID = int.Parse(row[OptionIDColumn], CultureInfo.InvariantCulture), OptionTag = row[CodeColumn] });
            }

            return options;
        }

        /// <summary>
        /// Drops the kept rows.
        /// </summary>
        public void Dispose()
        {
            this.rows.Clear();
        }

        /// <summary>
        /// A flashcode is hex text; bit n is bit (n mod 4) of the digit n div 4 places from the
        /// right, and bits past its left end are clear.
        /// </summary>
        private static bool IsBitSet(string flashcode, int bit)
        {
            if (!flashcode.All(Uri.IsHexDigit))
            {
                throw new FormatException("The flashcode is not hexadecimal: " + flashcode);
            }

            int index = flashcode.Length - 1 - bit / 4;
            return index >= 0 && ((Convert.ToInt32(flashcode.Substring(index, 1), 16) >> (bit % 4)) & 1) == 1;
        }

        private static string[][] LoadRows()
        {
            using (Stream stream = typeof(FlashcodeTable).Assembly.GetManifestResourceStream("FlashcodeTable.csv"))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(l => l.Trim().Split(',')).ToArray();
                }
            }
        }
    }
}
