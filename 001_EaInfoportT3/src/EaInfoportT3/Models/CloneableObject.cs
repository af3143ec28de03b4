using System;

namespace EaInfoportT3.Models;

/// <summary>
/// Implementation of ICloneable that performs a memberwise (shallow) clone.
/// 
/// https://stackoverflow.com/a/792604
/// </summary>
[Serializable]
public abstract class CloneableObject : ICloneable
{
    // Adds support for cloning
    public object Clone()
    {
        // Reference-typed fields are shared between the original and the clone, not copied.
        return MemberwiseClone();
    }
}
