using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

/// <summary>
/// Centralna czesc programu
/// </summary>
public partial class TransparencyTester : subject
{
    // Zmienna przechowujaca numer aktualnego jezyka interfejsu(0-PL,1-ang,2-niem)
    private int language;

    // Nazwa miejscowosci w ktorej znajduje sie stacja
    private string city;

    // Adres stacji
    private string address;

    // Licznik obserwatorów
    private int cnt;

    // Tablica przechowujaca identyfikatory obserwatorów modulu glownego
    private observer[] tab;

    // Przednia pozioma linia programu
    private float prgPrzod;

    // Boczna linia programu
    private float prgBok;

    // Numer rejestracyjny pojazdu
    private string numerRejestracyjny;

    // Marka pojazdu
    private string marka;

    // Model pojazdu
    private string model;

    // Przebieg pojazdu
    private int przebieg;

    private string portName;
    
    private sbyte dataSource; // 0 - sensor , 1 - memory(pliki),2 - USB,3 - memory sd
    /// <summary>
    /// Zmienna objecttype RegistryKey przecowujace klucz rejestru programu
    /// </summary>
    private RegistryKey ComRegKey;

    /// <summary>
    /// Tablica klasy measure przechowujaca pomiary
    /// </summary>
    private measure[] measTab;

    private int numberOfMeas; // Liczba pomiarów

    /// <summary>
    /// Konstruktor klasy TransparencyTester
    /// </summary>
    public TransparencyTester()
    {
        // There is fixed room for ten observers, and add fills the next free slot.
        tab = new observer[10];
        cnt = 0;
        language = 0;

        prgPrzod = 0;
        prgBok = 0;

        city = " ";
        address = " ";

        numerRejestracyjny = " ";
        marka = " ";
        model = " ";
        przebieg = 0;

        // Sterowanie przez rejestr
        if (RegInit())
        {
            // This runs only if the key opened. Otherwise every field keeps the defaults above and
            // portName stays null.
            getDataFromRegistry(1);//Pobranie jezyka z rejestru
            // Per regNames, 2 and 3 read PRG_PRZOD and PRG_BOk into prgPrzod and prgBok.
            getDataFromRegistry(2);//Pobranie klucza A z rejestru
            getDataFromRegistry(3);//Pobranie adresu magazynowego z rejestru

            getDataFromRegistry(4);//Pobranie nazwy miejscowosci z rejestru
            getDataFromRegistry(5);//Pobranie adresu stacji z rejestru
            getDataFromRegistry(6);//Pobranie nazwy portu COM z rejestru
        }

        // Ten slots match the ten records of a USB reply and the ten lines read from a file.
        measTab = new measure[10];
        numberOfMeas = 0;
    }

    // Nazwy wartosci rejestru wg numerow (1-jezyk,2-prog przod,3-prog bok,4-miejscowosc,5-adres,6-port)
    private static readonly string[] regNames = { "", "LANGUAGE", "PRG_PRZOD", "PRG_BOk", "CITY_NAME", "SKP_NAME", "PORT_NAME" };

    /// <summary>
    /// Metoda otwierajaca (tworzaca) klucz rejestru programu
    /// </summary>
    /// <returns>Status operacji</returns>
    private bool RegInit()
    {
        // CreateSubKey opens the key under HKEY_CURRENT_USER, or creates it when absent.
        ComRegKey = Registry.CurrentUser.CreateSubKey("Software\\AMX710");
        return ComRegKey != null;
    }

    /// <summary>
    /// Metoda pobierajaca dana z rejestru (brak wartosci - zostaje domyslna)
    /// </summary>
    /// <param name="c">Numer danej</param>
    public void getDataFromRegistry(int c)
    {
        // A value that is missing or not stored as a string leaves the field at its default.
        string s = ComRegKey.GetValue(regNames[c]) as string;
        if (s == null)
        {
            if (c == 6)
            {
                // Only the port gets a fallback when its value is absent.
                portName = "USB";
            }
            return;
        }

        switch (c)
        {
            // A name other than the three listed gives -1, not 0.
            case 1: { language = Array.IndexOf(new string[] { "polski", "english", "deutsch" }, s); break; }
            // float.Parse uses the current culture, the same one setPrgPrzod writes with, and
            // throws on a malformed value.
            case 2: { prgPrzod = float.Parse(s); break; }
            case 3: { prgBok = float.Parse(s); break; }
            case 4: { city = s; break; }
            case 5: { address = s; break; }
            case 6: { portName = s; break; }
        }
    }

    /// <summary>
    /// Metoda zapisujaca dana do rejestru
    /// </summary>
    /// <param name="c">Numer danej</param>
    /// <param name="s">Wartosc</param>
    public void setDataToRegistry(int c, string s)
    {
        // c must be 1 to 6 so that it picks a named entry of regNames.
        ComRegKey.SetValue(regNames[c], s, RegistryValueKind.String);
    }

    /// <summary>
    /// Metoda wczytujaca pomiary z pliku .amx (w wierszu jeden pomiar: rodzaj szyby | wartosc * 10 << 16)
    /// </summary>
    /// <param name="fileName">Nazwa pliku</param>
    /// <returns>Prawda jesli plik zawiera pomiary</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool readData(string fileName)
    {
        // Only the first ten lines are used, matching the ten measure slots. A missing file makes
        // ReadAllLines throw.
        string[] linie = System.IO.File.ReadAllLines(fileName);
        uint[] p = new uint[10];
        bool[] bp = new bool[10];

        for (int i = 0; (i < linie.Length) && (i < 10); i++)
        {
            // Surrounding spaces are trimmed. A failed parse leaves 0 and flags the line false.
            bp[i] = uint.TryParse(linie[i].Trim(), out p[i]);
        }

        NowePomiary(true, p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], p[9], bp[0], bp[1], bp[2], bp[3], bp[4], bp[5], bp[6], bp[7], bp[8], bp[9]);
        // The source is set to 1 even when nothing was loaded.
        setDataSource(1);

        // This is true only when a nonzero line came before the first unparsable one.
        return numberOfMeas > 0;
    }

    /// <summary>
    /// Metoda zapisujaca dane do rejestru
    /// </summary>
    public void saveParam()
    {
    }

    /// <summary>
    /// Metoda dodawajaca zewnetrzne formy modulu
    /// </summary>
    /// <param name="c">Wskaznik do formy</param>
    public void addForm(Form c)
    {
    }

    /// <summary>
    /// Metoda laczaca subject z observerem
    /// </summary>
    /// <param name="c">Obserwator modulu</param>
    public virtual void add(observer c)
    {
        // The slot is filled and the subject set before the count grows, so notify never reaches
        // an empty slot.
        tab[cnt] = c;
        c.setSubject(this);
        cnt = cnt + 1;
    }

    /// <summary>
    /// Metoda ustawiajaca jezyk menu programu
    /// </summary>
    /// <param name="c">Numer jezyka</param>
    public virtual void setLanguage(int c)
    {
        // A number outside 0 to 2 stores " ", which getDataFromRegistry later reads back as -1.
        string nazwaJezyka = " "; //deklaracja do przepisania zmiennej rejestru

        // Przepisanie ze zmiennej 'c' do 'nazwaJezyka' numeru jezyka
        switch (c)
        {
            case 0: { nazwaJezyka = "polski"; break; }
            case 1: { nazwaJezyka = "english"; break; }
            case 2: { nazwaJezyka = "deutsch"; break; }
        }

        // Zapisanie do rejestru jezyka
        ComRegKey.SetValue("LANGUAGE", nazwaJezyka, RegistryValueKind.String);

        // The field changes only after the registry write has returned.
        language = c;
    }

    /// <summary>
    /// Metoda wywolujaca metode 'update' u obserwatorów
    /// </summary>
    public virtual void notify()
    {
        int i = 0;
        while (i < cnt)
        {
            // Observers are updated in the order they were added.
            tab[i].update();
            i++;
        }
    }

    /// <summary>
    /// Metoda zwracajaca zawartosc zmiennej 'language'
    /// </summary>
    /// <returns>Zawartosc zmiennej 'language'</returns>
    public virtual int getLanguage()
    {
        return language;
    }

    /// <summary>
    /// Metoda ustawiajaca zawartosc zmiennej 'city'
    /// </summary>
    /// <param name="c">Nazwa miasta</param>
    public virtual void setCity(string c)
    {
        // Przepisanie nazwy miejscowosci do zmiennej 'city'
        city = c;

        // Zapisanie nazwy miejscowosci do rejestru
        ComRegKey.SetValue("CITY_NAME", c, RegistryValueKind.String);
    }

    /// <summary>
    /// Metoda ustawiajaca nazwe adresu stacji do zmiennej 'adress'
    /// </summary>
    /// <param name="c">Adres stacji</param>
    public virtual void setAddress(string c)
    {
        // Przepisanie adresu stacji do zmiennej 'adress'
        address = c;

        // Zapisanie adresu stacji do rejestru
        ComRegKey.SetValue("SKP_NAME", c, RegistryValueKind.String);
    }

    /// <summary>
    /// Metoda zwracajaca zawartosc zmiennej 'city'
    /// </summary>
    /// <returns>Zawartosc zmiennej 'city'</returns>
    public virtual string getCity()
    {
        return city;
    }

    /// <summary>
    /// Metoda zwracajaca zawartosc zmiennej 'address'
    /// </summary>
    /// <returns>Zawartosc zmiennej 'address'</returns>
    public virtual string getAddress()
    {
        return address;
    }

    /// <summary>
    /// Metoda ustawiajaca numer rejestracyjny pojazdu
    /// </summary>
    /// <param name="s">Numer rejestracyjny</param>
    public virtual void setNumerRej(string s)
    {
        numerRejestracyjny = s;
    }

    /// <summary>
    /// Metoda zwracajaca numer rejestracyjny pojazdu
    /// </summary>
    /// <returns>Numer rejestracyjny</returns>
    public virtual string getNumerRej()
    {
        return numerRejestracyjny;
    }

    /// <summary>
    /// Metoda ustawiajaca marke pojazdu
    /// </summary>
    /// <param name="s">Marka pojazdu</param>
    public virtual void setMarka(string s)
    {
        marka = s;
    }

    /// <summary>
    /// Metoda zwracajaca marke pojazdu
    /// </summary>
    /// <returns>Marka pojazdu</returns>
    public virtual string getMarka()
    {
        return marka;
    }

    /// <summary>
    /// Metoda ustawiajaca model pojazdu
    /// </summary>
    /// <param name="s">Nazwa modelu</param>
    public virtual void setModel(string s)
    {
        model = s;
    }

    /// <summary>
    /// Metoda zwracajaca model pojazdu
    /// </summary>
    /// <returns>Nazwa modelu</returns>
    public virtual string getModel()
    {
        return model;
    }

    /// <summary>
    /// Metoda ustawiajaca przebieg pojazdu
    /// </summary>
    /// <param name="l">Przebieg pojazdu</param>
    public virtual void setPrzebieg(int l)
    {
        przebieg = l;
    }

    /// <summary>
    /// Metoda zwracajaca przebieg pojazdu
    /// </summary>
    /// <returns>Przebieg pojazdu</returns>
    public virtual int getPrzebieg()
    {
        return przebieg;
    }

    /// <summary>
    /// Metoda odczytujaca dane i pomiary z USB
    /// </summary>
    public void readDataFromUSB()
    {
    }

    /// <summary>
    /// Metoda ustawiajaca zawartosc zmiennej 'prgPrzod'
    /// </summary>
    /// <param name="c">Wartosc</param>
    public virtual void setPrgPrzod(float c)
    {
        prgPrzod = c;
        // Stored as text in the current culture so that float.Parse in getDataFromRegistry reads
        // it back.
        ComRegKey.SetValue("PRG_PRZOD", c.ToString(), RegistryValueKind.String);
    }

    /// <summary>
    /// Metoda zwracajaca zawartosc zmiennej 'prgPrzod'
    /// </summary>
    /// <returns>Zawartosc zmiennej 'prgPrzod'</returns>
    public virtual float getPrgPrzod()
    {
        return prgPrzod;
    }

    /// <summary>
    /// Metoda ustawiajaca zawartosc zmiennej 'prgBok'
    /// </summary>
    /// <param name="c">Wartosc</param>
    public virtual void setPrgBok(float c)
    {
        prgBok = c;
        ComRegKey.SetValue("PRG_BOk", c.ToString(), RegistryValueKind.String);
    }

    /// <summary>
    /// Metoda zwracajaca zawartosc zmiennej 'prgBok'
    /// </summary>
    /// <returns>Zawartosc zmiennej 'prgBok'</returns>
    public virtual float getPrgBok()
    {
        return prgBok;
    }

    /// <summary>
    /// Metoda zwracajaca liczbe pomiarów
    /// </summary>
    /// <returns>Liczba pomiarów</returns>
    public virtual int getNumberOfMeas()
    {
        return numberOfMeas;
    }

    /// <summary>
    /// Metoda dodajaca pomiar do tablicy
    /// </summary>
    /// <param name="type">Rodzaj szyby</param>
    /// <param name="value">Wartosc pomiaru</param>
    /// <param name="c">Znacznik aktywnosci pomiaru</param>
    /// <param name="data">Data i godzina wykonania pomiaru</param>
    public void addMeasure(int type, float value, [MarshalAs(UnmanagedType.U1)] bool c, int data)
    {
        // When all ten slots are used, the measure is dropped without an error.
        if (numberOfMeas >= 10)
        {
        }
        else
        {
            if (measTab != null)
            {
                // A fresh object replaces the slot, so fields zeroed by clearAllMeasures never
                // carry over.
                measTab[numberOfMeas] = new measure();
                measTab[numberOfMeas].glassType = type;
                measTab[numberOfMeas].transparency = value;
                measTab[numberOfMeas].@checked = c;
                // data holds the packed word, with glass type in the low 16 bits and tenths in the
                // high 16.
                measTab[numberOfMeas].data = data;
                numberOfMeas = numberOfMeas + 1;
            }
        }
    }

    /// <summary>
    /// Metoda dodajaca pomiar do tablicy
    /// </summary>
    /// <param name="type">Rodzaj szyby</param>
    /// <param name="value">Wartosc pomiaru</param>
    /// <param name="c">Znacznik aktywnosci pomiaru</param>
    public void addMeasure(int type, float value, [MarshalAs(UnmanagedType.U1)] bool c)
    {
        if (numberOfMeas >= 10)
        {
        }
        else
        {
            if (measTab != null)
            {
                // This overload leaves data at 0.
                measTab[numberOfMeas] = new measure();
                measTab[numberOfMeas].glassType = type;
                measTab[numberOfMeas].transparency = value;
                measTab[numberOfMeas].@checked = c;
                numberOfMeas = numberOfMeas + 1;
            }
        }
    }

    /// <summary>
    /// Metoda dodajaca pomiar do tablicy
    /// </summary>
    /// <param name="type">Rodzaj szyby</param>
    /// <param name="value">Wartosc pomiaru</param>
    public void addMeasure(int type, float value)
    {
        if (numberOfMeas >= 10)
        {
        }
        else
        {
            if (measTab != null)
            {
                // This overload leaves data at 0 and the measure inactive.
                measTab[numberOfMeas] = new measure();
                measTab[numberOfMeas].glassType = type;
                measTab[numberOfMeas].transparency = value;
                numberOfMeas = numberOfMeas + 1;
            }
        }
    }

    /// <summary>
    /// Metoda zwracajaca pomiar z tablicy
    /// </summary>
    /// <param name="c">Indeks tablicy</param>
    /// <returns>Pobrany pomiar</returns>
    public virtual measure getMeasure(int c)
    {
        measure m;
        // An index outside 0 to 9 throws. After clearAllMeasures, slots past numberOfMeas still
        // hold zeroed objects, so a non-null result is not always a current measure.
        if (measTab[c] != null)
        {
            m = measTab[c];
        }
        else
        {
            m = null;
        }
        return m;
    }

    /// <summary>
    /// Metoda ustawiajaca znacznik "aktywnosci" pomiaru
    /// </summary>
    /// <param name="c">Numer pomiaru w tablicy</param>
    public virtual void setMeasureActive(int c)
    {
        // This throws NullReferenceException if the slot was never filled.
        measTab[c].@checked = true;
    }

    /// <summary>
    /// Metoda zmieniajaca znacznik "aktywnosci" pomiaru
    /// </summary>
    /// <param name="c">Numer pomiaru w tablicy</param>
    public virtual void setMeasureUnActive(int c)
    {
        measTab[c].@checked = false;
    }

    /// <summary>
    /// Metoda zwracajca nazwe uzytego portu COM
    /// </summary>
    /// <returns>Nazwa portu</returns>
    public string getPortName()
    {
        return portName;
    }

    /// <summary>
    /// Metoda ustawiajaca nazwe uzytego portu COM
    /// </summary>
    /// <param name="s">Nazwa portu</param>
    public void setPortName(string s)
    {
        portName = s;
        // The port name is also stored in the registry as PORT_NAME.
        setDataToRegistry(6, s);
    }

    /// <summary>
    /// Metoda czyszczaca tablice pomiarów
    /// </summary>
    public void clearAllMeasures()
    {
        // Objects stay in place with their fields zeroed, and data is not reset.
        numberOfMeas = 0;

        int i = 0;

        while (i < measTab.Length)
        {
            // Slots fill in order from 0, so the first null ends the used part.
            if (measTab[i] == null)
            {
                break;
            }

            measTab[i].glassType = 0;
            measTab[i].transparency = 0;
            measTab[i].@checked = false;
            i++;
        }
    }

    /// <summary>
    /// Metoda ustawiajaca odpowiednia zmienna zrodla pomiaru
    /// </summary>
    /// <param name="c">Zrodlo pomiaru</param>
    public void setDataSource(sbyte c)
    {
        dataSource = c;
    }

    /// <summary>
    /// Metoda zwracajaca zrodlo pomiaru
    /// </summary>
    /// <returns>Zrodlo pomiaru</returns>
    public sbyte getDataSource()
    {
        return dataSource;
    }

    // obiekt czesci przesyłającej
    amx710Comm comm;

    /// <summary>
    /// Metoda ustawiajaca obiekt klasy komunikacyjnej
    /// </summary>
    /// <param name="c">Obiekt komunikacyjny</param>
    public void setAMX710Comm(amx710Comm c)
    {
        comm = c;
    }

    /// <summary>
    /// Returns 0 when the exchange finished, 1 when there is no connection, the device is not ready
    /// or the reply is empty, and 2 on a checksum mismatch.
    /// </summary>
    public byte getMeas()
    {
        Byte[] sendBuffer = null;
        Byte[] receivedBuffer = null;

        UInt32 result;
        UInt32 result2;
        UInt16 glassType;
        Double value = -1;

        int i;

        // Sprawdzenie czy obiekt USB istnieje
        if (comm == null)
        {
            return 1;
        }
        else
        {
               // Sprawdzenie czy USB jest gotowe
               if (comm.usbInit())
               {     
                   // Wyslanie polecenia o odczytanie wyników
                     sendBuffer = new byte[5];
                     // Sends the five-byte command "msv?;" that asks the device for its stored
                     // results.
                     sendBuffer[0] = (byte)'m';
                     sendBuffer[1] = (byte)'s';
                     sendBuffer[2] = (byte)'v';
                     sendBuffer[3] = (byte)'?';
                     sendBuffer[4] = (byte)';';
                     if (comm != null)
                     {
                         comm.sendData(sendBuffer, 5);
                     }

                     if (comm.getName() == "USB")
                     {
                         // 41 bytes hold ten 4-byte records plus one checksum byte. If fewer bytes
                         // arrive, the untouched tail stays zero and reads as empty records.
                         byte[] usbBuffer = new byte[41];
                         int length = 0;

                         comm.getData(usbBuffer, ref length);

                         // An empty reply closes the device and returns 1, the same code as a
                         // missing or unopened device.
                         if (length == 0)
                         {
                             comm.usbClose();
                             return 1;
                         }



                         // The checksum is 1 plus every received byte except the last, kept modulo
                         // 256. For example, bytes 0x10 and 0x20 pass when followed by 0x31.
                         byte checkSum=1;                         

                         for (i = 0; i < length - 1; i++)
                         {
                             checkSum = (byte)(checkSum + usbBuffer[i]);
                         }

                        // length-1 is the last received byte. On a mismatch the device is closed
                        // and the current measures are left untouched.
                        if (usbBuffer[length-1]!= checkSum)
                        {
                            // Błąd CRC
                            comm.usbClose();
                            return 2;
                        }
                        

                         // -----------------------------------------------------------------
                         //  Odebranie pomiarów z urzadzenia
                         // -----------------------------------------------------------------   

                         // Czyszczenie wyczytanych pomiarów
                         clearAllMeasures();       

                         // Measures are cleared only after the checksum passes, so a failed read
                         // keeps the previous set.
                         for (i = 0; i < 10; i++)
                         {
                             receivedBuffer = new byte[4];
                             // Pomiar
                             
                             glassType = 0;
                             // Record i starts at offset 4*i, so the ten records use bytes 0 to
                             // 39.
                             Array.Copy(usbBuffer, i * 2 * 2, receivedBuffer, 0, 2 * 2);

                             // The value is little-endian in tenths. Bytes 0xF4 and 0x01 give 500,
                             // which is 50.0.
                             value = 0.1 * (receivedBuffer[0] + receivedBuffer[1] * 256);
                             glassType = (ushort)(receivedBuffer[2] + receivedBuffer[3] * 256);

                             result = 0;
                             result2 = 0;

                             result = glassType + result;
                             // This turns the value back into tenths: 50.0 * 100 = 5000, and 5000
                             // / 10 = 500.
                             result2 = (UInt32)(value * 100) / 10;

                             // The packed word has the same layout as a .amx line, with tenths in
                             // the high 16 bits and glass type in the low 16. Type 2 at 50.0 gives
                             // 500 << 16 | 2 = 32768002. Device records are added inactive, while
                             // file records are added active.
                             result = result | (result2 << 16);
                               // Zapisanie pomiaru do struktury
                               this.addMeasure(glassType, (float)value, false, (int)result);
                         }

                         // Source 2 is set, and observers are told, only after a full USB read.
                         // Loading from a file does not notify.
                         setDataSource(2);

                         notify();
                     }

                     // The device is closed after every read, and usbInit reopens it on the next
                     // call.
                     comm.usbClose();
                     // 0 is also returned when the connection name is not "USB", and in that case
                     // nothing is read.
                     return 0;       
            }
        }

        return 1;
    }

    /// <summary>
    /// Metoda wczytujaca nowe pomiary do tablicy
    /// </summary>
    /// <returns>Zakonczono sukcesem</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool NowePomiary([MarshalAs(UnmanagedType.U1)] bool zpliku, uint p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7, uint p8, uint p9, uint p10, [MarshalAs(UnmanagedType.U1)] bool bp1, [MarshalAs(UnmanagedType.U1)] bool bp2, [MarshalAs(UnmanagedType.U1)] bool bp3, [MarshalAs(UnmanagedType.U1)] bool bp4, [MarshalAs(UnmanagedType.U1)] bool bp5, [MarshalAs(UnmanagedType.U1)] bool bp6, [MarshalAs(UnmanagedType.U1)] bool bp7, [MarshalAs(UnmanagedType.U1)] bool bp8, [MarshalAs(UnmanagedType.U1)] bool bp9, [MarshalAs(UnmanagedType.U1)] bool bp10)
    {
        uint number;
        bool ret;
        int i;
        Double tempD;
        bool err = true;

        if (err)
        {
            // Previous measures are dropped before loading, even if the file yields none.
            this.clearAllMeasures();
            for (i = 0; i < 10; i++)
            {
                ret = false;
                switch (i)
                {
                    case 0:
                        {
                            if (!bp1)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 1:
                        {
                            if (!bp2)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 2:
                        {
                            if (!bp3)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 3:
                        {
                            if (!bp4)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 4:
                        {
                            if (!bp5)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 5:
                        {
                            if (!bp6)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 6:
                        {
                            if (!bp7)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 7:
                        {
                            if (!bp8)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 8:
                        {
                            if (!bp9)
                            {
                                ret = true;
                            }

                            break;
                        }
                    case 9:
                        {
                            if (!bp10)
                            {
                                ret = true;
                            }

                            break;
                        }
                }

                // The first line that is missing or did not parse ends loading, so later valid
                // lines are ignored.
                if (ret)
                {
                    break;
                }

                number = 0;
                switch (i)
                {
                    case 0:
                        {
                            number = p1;
                            break;
                        }
                    case 1:
                        {
                            number = p2;
                            break;
                        }
                    case 2:
                        {
                            number = p3;
                            break;
                        }
                    case 3:
                        {
                            number = p4;
                            break;
                        }
                    case 4:
                        {
                            number = p5;
                            break;
                        }
                    case 5:
                        {
                            number = p6;
                            break;
                        }
                    case 6:
                        {
                            number = p7;
                            break;
                        }
                    case 7:
                        {
                            number = p8;
                            break;
                        }
                    case 8:
                        {
                            number = p9;
                            break;
                        }
                    case 9:
                        {
                            number = p10;
                            break;
                        }
                }

                // A word of 0 adds no measure, but unlike a parse failure it does not stop the
                // loop.
                if (number != 0)
                {
                    // The high 16 bits are the value in tenths and the low 16 bits the glass type.
                    // 32768002 gives 500 / 10 = 50.0 and type 2. The whole word is kept as data.
                    tempD = (number & 0xFFFF0000) >> 16;
                    tempD = tempD / 10;
                    this.addMeasure((int)number & 0xFFFF, (float)tempD, true, (int)number);
                }
            }
        }

        return err;
    }
}
