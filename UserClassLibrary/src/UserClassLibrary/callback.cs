/*
 * Callback signature: a 64-bit handle plus tag-id strings passed as a SAFEARRAY.
 */
using System;
using System.Runtime.InteropServices;

namespace UserClassLibrary
{
    public delegate void callbackUserWriteDelegate(Int64 handle, [MarshalAs(UnmanagedType.SafeArray)] string[] TagId);
}
