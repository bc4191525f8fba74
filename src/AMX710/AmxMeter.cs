/// <summary>
/// Klasa reprezentujaca urzadzenie AMX710 w programie
/// </summary>
public class AmxMeter : TransparencyTester
{
    /// <summary>
    /// Rodzaje szyb zwracane przez urzadzenie
    /// </summary>
    public enum typyObiektu
    {
        none = 0,
        przod = 4096,
        bok = 8192,
        bok2 = 16384,
        inny = 32768
    }
}
