/*
 * Static guards that throw ArgumentNullException for a null object and ArgumentException for an
 * empty string.
 */
using System;

namespace VelroVik.Framework.Common.Helpers
{
    /// <summary>
    /// Guard clauses for method arguments.
    /// </summary>
    public static class ArgumentValidationHelper
    {
        public static void CheckForNullReference(object variable, string variableName)
        {
            if (variable == null)
            {
                throw new ArgumentNullException(variableName);
            }
        }

        public static void CheckForEmptyString(string variable, string variableName)
        {
            // A null string throws NullReferenceException here, so call CheckForNullReference
            // first.
            if (variable.Length == 0)
            {
                throw new ArgumentException("The value can not be an empty string.", variableName);
            }
        }
    }
}
