namespace ASK.Interface
{
    /// <summary>
    /// What a system key unlocks.
    /// </summary>
    public enum KeyType
    {
        /// <summary>
        /// No system or WACN.
        /// </summary>
        Unassigned,

        /// <summary>
        /// One trunking system, by system ID.
        /// </summary>
        TrunkingSystem,

        /// <summary>
        /// One WACN, by WACN ID.
        /// </summary>
        TrunkingWACN
    }

    /// <summary>
    /// Reads which system keys are loaded.
    /// </summary>
    public interface ISystemKeyManager
    {
        /// <summary>
        /// Whether the key for that ID and type is loaded; restrictToProduction leaves out
        /// software keys.
        /// </summary>
        bool IsSystemKeyLoaded(int id, KeyType type, bool restrictToProduction);
    }

    /// <summary>
    /// Hands out the system key reader.
    /// </summary>
    public class SystemKeyManagerFactory
    {
        private static readonly SystemKeyManagerFactory instance = new SystemKeyManagerFactory();

        private SystemKeyManagerFactory()
        {
        }

        /// <summary>
        /// The one instance.
        /// </summary>
        public static SystemKeyManagerFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The system key reader.
        /// </summary>
        public ISystemKeyManager GetSystemKeyManager()
        {
            return new ASK.SystemKeyManager();
        }
    }
}
