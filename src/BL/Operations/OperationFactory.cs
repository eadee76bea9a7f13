using System.Collections.Generic;
using BL.Core.Interface;

namespace BL.Operations
{
    /// <summary>
    /// Adds records to a document's sets.
    /// </summary>
    public class OperationFactory
    {
        private static readonly OperationFactory instance = new OperationFactory();

        private OperationFactory()
        {
        }

        /// <summary>
        /// The one instance.
        /// </summary>
        public static OperationFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Appends a default record to the set.
        /// </summary>
        public IRecord AddOneRecord(IRecSet recSet)
        {
            return recSet.AppendRecordWiChildSet();
        }

        /// <summary>
        /// Appends a default record to the set, then sets each named field to its value; when a
        /// value cannot be set, the record is removed again and the exception is passed on.
        /// </summary>
        public IRecord AddOneRecordWithInputData(IRecSet recSet, IList<KeyValuePair<string, object>> inputData)
        {
            IRecord record = recSet.AppendRecordWiChildSet();
            try
            {
                foreach (KeyValuePair<string, object> item in inputData)
                {
                    record.GetField(item.Key).SetFieldValue(item.Value);
                }
            }
            catch
            {
                recSet.DelRecord(record);
                throw;
            }

            return record;
        }
    }
}
