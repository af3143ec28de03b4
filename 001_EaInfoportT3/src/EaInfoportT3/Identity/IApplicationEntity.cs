/*
 * Entities exposing a read-only Id whose key type supports equality.
 */
using System;

namespace EaInfoportT3.Identity
{
    public interface IApplicationEntity<TKey> where TKey : IEquatable<TKey>
    {
        TKey Id { get; }
    }
}
