using System;
using System.Runtime.Remoting.Messaging;

namespace VelroVik.Framework.Common
{
    /// <summary>
    /// Slots kept in the call context of the executing thread; they do not flow into pool threads.
    /// </summary>
    public class LocalScope
    {
        public object this[string key]
        {
            get { return CallContext.GetData(key); }
        }

        /// <summary>
        /// Stores the value; the slot must be empty.
        /// </summary>
        public void SetNonNull(string key, object value, string context)
        {
            if (CallContext.GetData(key) != null)
            {
                throw new InvalidOperationException("Local scope slot '" + key + "' is already taken: " + context);
            }
            CallContext.SetData(key, value);
        }

        /// <summary>
        /// Clears the slot when it still holds the value.
        /// </summary>
        public void ResetToNull(string key, object value, string context)
        {
            if (CallContext.GetData(key) == value)
            {
                CallContext.FreeNamedDataSlot(key);
            }
        }
    }
}
