using System;

/// <summary>
/// port abstraction base class. It is used instead of standard com port class to be able to access many types of communication between PC and meter.
/// </summary>
public class amx710Comm
{
	/// <summary>
	/// PC port name/identificator, i.e. COM1
	/// </summary>
	protected string name;

    /// <summary>
    /// The base class has no link to close; it holds no resources of its own.
    /// </summary>
    public virtual void usbClose()
    { }


    /// <summary>
    /// The base class always reports failure, so a caller gets true only from an override that
    /// opened a real link.
    /// </summary>
    virtual public bool usbInit()
    {
        return false;
    }
    /// <summary>
    /// Virtual method to send data to meter
    /// </summary>
    virtual public void sendData(byte[] data, ushort size)
    {
    }
    /// <summary>
    /// Virtual method to receive data from meter, method gets only available bytes
    /// </summary>
	virtual public void getData(byte[] data, ref Int32 size)
    {
    }
    /// <summary>
    /// Accesor method, returns port name
    /// </summary>
    /// <returns></returns>
    public string getName()
    {
        return name;
    }
}
