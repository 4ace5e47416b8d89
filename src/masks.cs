/*
 * Serializable wrapper holding one active MaskType value.
 */
using System;

[Serializable]
public struct masks
{
    public MaskType activeMask;
}
