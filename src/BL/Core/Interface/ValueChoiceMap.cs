using System.Collections.Generic;

namespace BL.Core.Interface
{
    /// <summary>
    /// The keys of a list field with their codeplug values.
    /// </summary>
    public class ValueChoiceMap : Dictionary<string, int>
    {
        /// <summary>
        /// The codeplug value of that key.
        /// </summary>
        public int FindCPValueByStringValue(string value)
        {
            return this[value];
        }
    }
}
