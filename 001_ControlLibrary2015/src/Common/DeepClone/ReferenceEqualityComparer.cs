/*
 * Compares objects by identity alone, ignoring any Equals or GetHashCode overrides, so two
 * distinct objects with equal values count as different keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ControlLibrary2015.Common.DeepClone
{
    /// <summary>
    /// Cравнение без переопределения Equals и GetHashCode
    /// </summary>
    public class ReferenceEqualityComparer : EqualityComparer<Object>
    {
        public override bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }
        public override int GetHashCode(object obj)
        {
            if (obj == null) return 0;
            // Identity-based hash, consistent with the ReferenceEquals test above.
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
