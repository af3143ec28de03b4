/*
 * Model status flags; None is zero and Archive is bit value 1.
 */
using System;

namespace EaInfoportT3.Models.EaModel;

[Flags]
public enum EaModelStatusFlag
{
    None = 0,
    Archive = 1
}
