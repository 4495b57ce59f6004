// Stand-in for Enterprise Library's ExceptionPolicy: only the member the SmartClient calls.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Handles an exception under a named policy: every policy writes it to standard error.
    /// </summary>
    public static class ExceptionPolicy
    {
        /// <summary>
        /// Returns whether the caller should rethrow; no policy asks for that.
        /// </summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, policyName, exceptionToHandle);
            return false;
        }
    }
}
