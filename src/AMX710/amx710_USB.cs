using System;
using System.Runtime.InteropServices;


/// <summary>
/// Klasa z funkcjami komunikacji USB
/// </summary>
public class amx710_USB:amx710Comm
{
    UsbDevice usbObj;

    /// <summary>
    /// Konstruktor klasy
    /// </summary>
    public amx710_USB()
    {

    }

    /// <summary>
    /// Metoda sprawdzajca czy istnieje USB
    /// </summary>
    /// <returns>Status operacji</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool init()
    {
        usbObj = new UsbDevice();
       
        if (usbObj.dllStatus()==false)
        {
            this.usbObj = null;
            return false;
        }

        // The result of opening is not used here; check reports whether the device is open.
        usbObj.openDevice("amx710");

        // The name is set only after the driver library has loaded.
        name = "USB";

        return true;
    }

    /// <summary>
    /// Metoda sprawdzajaca czy urzadzenia USB jest dostepne
    /// </summary>
    /// <returns>Status</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool check()
    {
        if (usbObj == null)
        {
            return false;
        }

        if (usbObj.dllStatus() == false)
        {
            return false;
        }

        return usbObj.getStatus();
    }

    /// <summary>
    /// Metoda zamykajaca uchwyt urzadzenia USB
    /// </summary>
    public void closeHandle()
    {
        if (usbObj == null)
        {
            return;
        }

        usbObj.closeHandle();
    }

    // ------------------------------------------------------------
    // implementacja virtualnych funkcji
    // ------------------------------------------------------------
    /// <summary>
    /// Metoda zamykajaca urzadzenie USB
    /// </summary>
    public override void usbClose()
    {  
         if (usbObj != null)
         {
             usbObj.closeDevice();
         }
    }

    /// <summary>
    /// Metoda otwierajaca urzadzenie USB
    /// </summary>
    /// <returns>Status operacji</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool usbInit()
    {
        // Any earlier device is closed and dropped, so each call opens afresh.
        if (usbObj != null)
        {
            usbClose();
            this.usbObj = null;
        }

        usbObj = new UsbDevice();

        if (usbObj.dllStatus() == false)
        {
            this.usbObj = null;
            return false;
        }

        if (usbObj.openDevice("amx710") == false)
        {
            // usbObj is kept, so check then returns false while send and read do nothing.
            usbClose();
            return false;
        }

        name = "USB";

        return true;
    }
    
    /// <summary>
    /// Metoda wysylajaca dane do urzadzenia USB
    /// </summary>
    /// <param name="data">Dane do wyslania</param>
    /// <param name="size">Liczba bajtow</param>
    public override void sendData(Byte[] data, UInt16 size)
    {
        // Before init or usbInit, or after the library failed to load, this does nothing.
        if (usbObj == null)
        {
            return;
        }

        usbObj.sendData(data, size);
    }
        
    /// <summary>
    /// Metoda odczytujaca dane z urzadzenia USB
    /// </summary>
    /// <param name="buffer">Bufor na odebrane dane</param>
    /// <param name="length">Liczba odebranych bajtow</param>
    public override void getData(Byte[] buffer, ref int length)
    {
        if (usbObj == null)
        {
            // length is left as the caller set it.
            return;
        }

        usbObj.readData(buffer, ref length);
    }
}
