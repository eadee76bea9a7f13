// Stand-in for the system key (ASK) reader, a device that this machine does not have. No key
// can be loaded here, so every question is answered "not loaded".
using ASK.Interface;

namespace ASK
{
    /// <summary>
    /// Stand-in for the system key reader: no key is ever loaded.
    /// </summary>
    public class SystemKeyManager : ISystemKeyManager
    {
        /// <summary>
        /// Always false: no key is loaded.
        /// </summary>
        public bool IsSystemKeyLoaded(int id, KeyType type, bool restrictToProduction)
        {
            return false;
        }
    }
}
