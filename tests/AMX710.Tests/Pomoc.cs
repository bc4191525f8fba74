/*
 * Saves the program's registry key once before the test collection runs and restores it
 * afterwards, while each test starts with the key deleted. Tests run one at a time because they
 * share this key and the AMX710_MEAS environment variable. Pole reads a private instance field by
 * reflection. Miernik points AMX710_MEAS at a temporary file that holds the meter's lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AMX710.Tests
{
    /// <summary>
    /// Zachowuje klucz rejestru programu na czas testow i przywraca go po nich
    /// </summary>
    public class Rejestr : IDisposable
    {
        const string Klucz = "Software\\AMX710";
        readonly Dictionary<string, object> zapisane = new Dictionary<string, object>();

        public Rejestr()
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(Klucz))
            {
                if (k != null)
                {
                    foreach (string n in k.GetValueNames())
                    {
                        // Only the value names directly under the key are saved; subkeys are not.
                        zapisane[n] = k.GetValue(n);
                    }
                }
            }
        }

        public static void Wyczysc()
        {
            // The false argument makes deleting a key that does not exist do nothing instead of
            // throwing.
            Registry.CurrentUser.DeleteSubKeyTree(Klucz, false);
        }

        public void Dispose()
        {
            Wyczysc();
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Klucz))
            {
                foreach (KeyValuePair<string, object> p in zapisane)
                {
                    k.SetValue(p.Key, p.Value);
                }
            }
        }
    }

    [CollectionDefinition("AMX710")]
    public class Kolekcja : ICollectionFixture<Rejestr>
    {
    }

    [Collection("AMX710")]
    public abstract class Testy
    {
        protected Testy()
        {
            Rejestr.Wyczysc();
        }

        /// <summary>
        /// Prywatne pole obiektu
        /// </summary>
        protected static T Pole<T>(object o, string nazwa)
        {
            return (T)o.GetType().GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Plik pomiarow zastepstwa miernika (stubs/amx710usb.c); null - brak miernika
        /// </summary>
        protected static void Miernik(string pomiary)
        {
            string plik = Path.Combine(Path.GetTempPath(), "amx710-test-pomiary.txt");
            // The old file is deleted first so that a null argument leaves no file at all, which
            // the tests use to mean that no meter is present.
            File.Delete(plik);
            if (pomiary != null)
            {
                File.WriteAllText(plik, pomiary);
            }
            Environment.SetEnvironmentVariable("AMX710_MEAS", plik);
        }
    }
}
