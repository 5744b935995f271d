using System.Collections.Generic;
using System.Linq;

namespace Assets._Scripts.All
{
    public class C_ElimnateRandom<T>
    {
        /// <summary>
        /// A random element other than last, or any element when last is the only one.
        /// </summary>
        public static T f_EliminatingRandom(T last, List<T> list)
        {
            var others = list.Where(item => !EqualityComparer<T>.Default.Equals(item, last)).ToList();
            return others.Count > 0 ? others.Some() : list.Some();
        }
    }
}
