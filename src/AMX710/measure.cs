/// <summary>
/// Klasa przechowujaca pojedynczy pomiar
/// </summary>
public class measure
{
    // Rodzaj szyby (AmxMeter.typyObiektu)
    public int glassType;

    // Wartosc przepuszczalnosci swiatla w %
    public float transparency;

    // Znacznik aktywnosci pomiaru (pomiar w raporcie)
    public bool @checked;

    // Pomiar w postaci zapisywanej do pliku (rodzaj szyby | wartosc * 10 << 16)
    public int data;
}
