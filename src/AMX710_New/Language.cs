namespace AMX710_New
{
    /// <summary>
    /// Jezyki interfejsu programu (0-PL,1-ang,2-niem)
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// The numeric values are what callers pass as int to setLanguage; any other int leaves the
        /// texts as they are.
        /// </summary>
        Polish = 0,
        English = 1,
        German = 2
    }
}
