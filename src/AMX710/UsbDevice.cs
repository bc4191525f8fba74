using System.Runtime.InteropServices;

public partial class UsbDevice
{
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
