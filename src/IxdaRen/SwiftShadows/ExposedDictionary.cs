/*
 * A Dictionary subclass that only adds a constructor, which passes a key comparer to the base.
 */
using System.Collections.Generic;

namespace IxdaRen.SwiftShadows.Internal
{
    public class ExposedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public ExposedDictionary(IEqualityComparer<TKey> comparer) : base(comparer)
        {
        }
    }
}
