/*
 * Declares two callback delegate types; ChangeIface marshals its bool argument as one byte.
 */
using System.Runtime.InteropServices;

namespace AMX710_New
{
    public delegate void ChangeIface([MarshalAs(UnmanagedType.U1)] bool State);
    public delegate void ShowDataTS();
}
