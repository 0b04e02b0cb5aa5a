/*
 * Bit flags read from DataState.Flags, where bit 0 marks a client-side import.
 */
using System;
namespace DRANEREL.Transfer.Entity
{
    [Flags]
    public enum DataStateFlags
    {
        ClientSideImport = 0b1,
    }
}
