/*
 * Keeps one ReaderWriterLock per key string, created on first request and returned to every later
 * caller with that key. All lookups and changes happen under the table's SyncRoot. After
 * RemoveWriterLock, the next GetWriterLock for that key creates a new lock, which does not
 * coordinate with holders of the old one.
 */
using System.Collections.Generic;
using System.Collections;
using System.Threading;

namespace VelroVik.Dorranix.SmartClient
{
    public static class ReadWriterLockHelper
    {
        private static Hashtable lockWriterCollection = new Hashtable();

        public static ReaderWriterLock GetWriterLock(string blockingKey)
        {
            lock (lockWriterCollection.SyncRoot)
            {
                if (lockWriterCollection.ContainsKey(blockingKey))
                {
                    return (ReaderWriterLock)lockWriterCollection[blockingKey];
                }
                lockWriterCollection.Add(blockingKey, new ReaderWriterLock());
                return (ReaderWriterLock)lockWriterCollection[blockingKey];
            }
        }
        public static void RemoveWriterLock(string installationKey)
        {
            lock (lockWriterCollection.SyncRoot)
            {
                if (lockWriterCollection.ContainsKey(installationKey))
                {
                    lockWriterCollection.Remove(installationKey);
                }
            }
        }
    }
}
