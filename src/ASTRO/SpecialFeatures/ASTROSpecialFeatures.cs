using ASTRO.ModelTiering.Special;
using Pritatro.CommonCPS.Server.CommonDBConstants;
using Pritatro.CommonCPS.Server.EntityModel;

namespace ASTRO.SpecialFeatures
{
    /// <summary>
    /// Decodes the options of ASTRO radios.
    /// </summary>
    public class ASTROSpecialFeatures
    {
        private static readonly ASTROSpecialFeatures instance = new ASTROSpecialFeatures();

        private ASTROSpecialFeatures()
        {
        }

        /// <summary>
        /// The one instance.
        /// </summary>
        public static ASTROSpecialFeatures Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The options that the flashcode enables for the model's type.
        /// </summary>
        public OptionsCollection GetASTROOptionsCollection(string modelNumber, string flashCode)
        {
            using (FlashcodeTable flashTable = new FlashcodeTable(ProductFamily.ASTROAPX))
            {
                flashTable.InitTable(modelNumber);
                return flashTable.GetEnabledOptions(flashCode);
            }
        }
    }
}
