using System;

namespace Calvovia.EA.Models.RepositoryNode
{
    /// <summary>
    /// Typed variant of <see cref="System.ICloneable"/>
    /// </summary>
    internal interface ICloneable<T> : ICloneable
    {
        /// <summary>
        /// This hides the object-returning Clone with a typed one. Implementers must provide both.
        /// </summary>
        new T Clone();
    }
}
