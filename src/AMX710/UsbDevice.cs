using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Typ uchwytu modulu (dllki) z windows.h
/// </summary>
public struct HINSTANCE__
{
    public int unused;
}

public partial class UsbDevice
{
    // Nazwa dllki sterownika urzadzenia USB (poza Windows: libamx710usb.so)
    const string UsbLibName = "amx710usb";

    /// <summary>
    /// These are the Windows loader entry points; dlopen and dlsym below replace them on Unix.
    /// </summary>
    [DllImport("kernel32", CharSet = CharSet.Ansi)]
    static extern IntPtr LoadLibrary(string name);
    [DllImport("kernel32", CharSet = CharSet.Ansi)]
    static extern IntPtr GetProcAddress(IntPtr lib, string name);
    [DllImport("libdl.so.2")]
    static extern IntPtr dlopen(string name, int flags);
    [DllImport("libdl.so.2")]
    static extern IntPtr dlsym(IntPtr lib, string name);

    // Funkcje dllki sterownika
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void* amxOpen([MarshalAs(UnmanagedType.LPStr)] string name);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void amxClose(void* device);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate int amxWrite(void* device, byte* data, int size);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate int amxRead(void* device, byte* buffer, int size);

    /// <summary>
    /// The platform is checked once, when the type is first used.
    /// </summary>
    static bool unix = Environment.OSVersion.Platform == PlatformID.Unix;

    /// <summary>
    /// Konstruktor klasy - ladowanie dllki sterownika urzadzenia USB
    /// </summary>
    unsafe public UsbDevice()
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, unix ? "lib" + UsbLibName + ".so" : UsbLibName + ".dll");
        // The library is loaded by full path from the application directory. Flag 2 is RTLD_NOW. A
        // failed load leaves UsbLib null, which dllStatus reports.
        UsbLib = (HINSTANCE__*)(unix ? dlopen(path, 2) : LoadLibrary(path));
    }

    /// <summary>
    /// Metoda zwracajaca funkcje dllki sterownika
    /// </summary>
    unsafe T funkcja<T>(string name)
    {
        // The symbol is looked up on every call. A missing symbol gives a zero pointer, and
        // GetDelegateForFunctionPointer throws on it.
        IntPtr p = unix ? dlsym((IntPtr)UsbLib, name) : GetProcAddress((IntPtr)UsbLib, name);
        return Marshal.GetDelegateForFunctionPointer<T>(p);
    }

    /// <summary>
    /// Metoda otwierajaca urzadzenie USB
    /// </summary>
    /// <param name="name">Nazwa urzadzenia</param>
    /// <returns>Prawda jesli urzadzenie zostalo otwarte</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool openDevice(string name)
    {
        // A null handle from amxOpen makes the result false.
        usbHandle = funkcja<amxOpen>("amxOpen")(name);
        return getStatus();
    }

    /// <summary>
    /// Metoda zamykajaca urzadzenie USB
    /// </summary>
    unsafe public void closeDevice()
    {
        if (getStatus())
        {
            funkcja<amxClose>("amxClose")(usbHandle);
        }
        closeHandle();
    }

    /// <summary>
    /// Metoda wysylajaca dane do urzadzenia USB
    /// </summary>
    /// <param name="data">Dane do wyslania</param>
    /// <param name="size">Liczba bajtow</param>
    unsafe public void sendData(byte[] data, ushort size)
    {
        if (!getStatus())
        {
            return;
        }
        // The array is pinned for the call. size comes from the caller, not from data.Length.
        fixed (byte* p = data)
        {
            funkcja<amxWrite>("amxWrite")(usbHandle, p, size);
        }
    }

    /// <summary>
    /// Metoda odczytujaca dane z urzadzenia USB
    /// </summary>
    /// <param name="buffer">Bufor na odebrane dane</param>
    /// <param name="length">Liczba odebranych bajtow</param>
    unsafe public void readData(byte[] buffer, ref int length)
    {
        // Reset first so that a closed device reports 0 bytes.
        length = 0;
        if (!getStatus())
        {
            return;
        }
        fixed (byte* p = buffer)
        {
            length = funkcja<amxRead>("amxRead")(usbHandle, p, buffer.Length);
        }
    }

    // Uchwyt dllki(w formie wskaznika)z interfejsem do urzadzenia USB
    unsafe HINSTANCE__* UsbLib;
    // Uchwyt urzadzenia USB(w formie wskaznika)
    unsafe void *usbHandle;
    // Indeks urzadzenia USB
    int index;

    /// <summary>
    /// Metoda zwracajaca prawde jesli urzadzeni USB jest dostepne
    /// </summary>
    /// <returns>Status dostepnosci</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool getStatus()
    {
        if (UsbLib == null)
        {
            return false;
        }

        if (usbHandle == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Metoda zwracajaca prawde jesli dll jest gotowa
    /// </summary>
    /// <returns>Status dostepnosci</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool dllStatus()
    {
        if (UsbLib == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// This forgets the device handle without calling amxClose.
    /// </summary>
    unsafe public void closeHandle()
    {
        if (usbHandle == null)
        {
            return;
        }

        this.usbHandle = null;

        return;
    }
}
