/*
 * Hands out the special-operations interface, creating a new ASTROSpecialOperations object on
 * every call.
 */
namespace ASTRO.ConfigurationEditor.SpecialOperations
{
    public static class ASTROOperationsFactory
    {
        public static IASTROSpecialOperations GetASTROOperationsInstance()
        {
            return new ASTROSpecialOperations();
        }
    }
}
