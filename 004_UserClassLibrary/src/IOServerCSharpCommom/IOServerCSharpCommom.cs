using System;

namespace IOServerCSharpCommom
{
    /// <summary>
    /// Supplies the current connection handle. Callers treat any value below 1 as not connected.
    /// </summary>
    public delegate void getHandleDelegate(out Int64 handle);
    public delegate void writeHandleDelegate(Int64 handle);

}
