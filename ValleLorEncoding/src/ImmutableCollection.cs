using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ValleLor.Immutable;
/// <summary>
/// A fixed list of items: the constructor copies them, so later changes to the source list do not
/// reach it. Serializable, so a value holding one can be serialized with it.
/// </summary>
[Serializable]
public sealed class ImmutableCollection<T> : IEnumerable<T>
{
    private readonly T[] Items;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImmutableCollection(IList<T> items)
    {
        Items = items.ToArray();
    }
    public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get => Items.Length; }
    /// <summary>
    /// The items as a list: a new list the caller may change when copy is true, otherwise a
    /// read-only view of the stored items.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IList<T> Mutable(bool copy) => copy ? new List<T>(Items) : Array.AsReadOnly(Items);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Items).GetEnumerator();
    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
}
