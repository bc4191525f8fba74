namespace AMX710_New
{
    /// <summary>
    /// Pojedynczy pomiar odebrany z urzadzenia przez port szeregowy (4 bajty)
    /// </summary>
    public class MeasInfo
    {
        // Bajty pomiaru: wartosc * 10 (2 bajty), rodzaj szyby (2 bajty)
        byte[] dane;

        /// <summary>
        /// Stores the caller's array itself, so later changes to that array change what the getters
        /// return.
        /// </summary>
        public MeasInfo(byte[] singleMeas)
        {
            dane = singleMeas;
        }

        /// <summary>
        /// Metoda zwracajaca wartosc pomiaru w %
        /// </summary>
        public double MeasurementValueGet()
        {
            // Little-endian 16-bit value in tenths of a percent, e.g. bytes 0x2C,0x01 give 300, so
            // 30.0 %. The array needs at least 2 bytes here and 4 for the glass type.
            return 0.1 * (dane[0] + dane[1] * 256);
        }

        /// <summary>
        /// Metoda zwracajaca rodzaj szyby
        /// </summary>
        public ushort MeasurementObjectGet()
        {
            // Low byte first, like the value; the result covers the whole ushort range.
            return (ushort)(dane[2] + dane[3] * 256);
        }
    }
}
