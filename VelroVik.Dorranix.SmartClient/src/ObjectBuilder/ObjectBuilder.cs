using System.Collections.Generic;

namespace Velrovik.Dorranix.ObjectBuilder.Abstract
{
    /// <summary>
    /// Builds target objects from source objects, one at a time or a list at once.
    /// </summary>
    public abstract class ObjectBuilder<TSource, TTarget>
    {
        public abstract TTarget BuildInstance(TSource sourceObject);

        public List<TTarget> BuildListFromIList(IList<TSource> sourceObjects)
        {
            List<TTarget> result = new List<TTarget>(sourceObjects.Count);
            foreach (TSource sourceObject in sourceObjects)
            {
                result.Add(BuildInstance(sourceObject));
            }
            return result;
        }
    }
}
