/*
 * Returns the largest integer the projection yields over a list, or 0 for an empty list, so an
 * empty list cannot be told apart from one whose maximum is 0.
 */
namespace VelroVik.Dorranix.SmartClient.Helpers
{
    using System.Collections.Generic;
    using System;

    public class ListHelpers
    {
        public int FindMaxValue<T>(List<T> list, Converter<T, int> projection)
        {
            if (list.Count == 0)
            {
                return 0;
            }
            // Starting at int.MinValue lets all-negative lists work: projections -7 and -3 give
            // -3.
            var max = int.MinValue;//if list contrains negative it can't be min because of definition

            foreach (var elt in list)
            {
                var current = projection.Invoke(elt);
                if (current > max)
                {
                    max = current;
                }
            }

            return max;
        }
    }
     
}
