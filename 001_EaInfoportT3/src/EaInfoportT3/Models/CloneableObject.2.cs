/*
 * Gives serializable subclasses a shallow copy through ICloneable's Clone method.
 */
using System;

namespace EaInfoportT3.Models
{
    [Serializable]
    public abstract class CloneableObject : ICloneable
    {
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
