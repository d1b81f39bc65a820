/*
 * Delegates for reading the current session handle and publishing a new one.
 */
namespace IOServerCSharpCommom
{
    public delegate void getHandleDelegate(out int handle);
    public delegate void writeHandleDelegate(int handle);
}
