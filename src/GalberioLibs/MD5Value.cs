/*
 * Holds named ints in one lazily created shared instance, storing beside each value a Base64 MD5
 * digest of its key and value. SetInt writes both dictionaries together. GetInt recomputes the
 * digest and returns the value only on a match, so AddToInt builds on that checked value.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace GalberioLibs
{
    /// <summary>
    /// Ints held with an MD5 digest of each: a value changed behind its back no longer matches its
    /// digest and reads as 0.
    /// </summary>
    public class MD5Value
    {
        private static MD5Value instance = null;
        public static MD5Value Instance
        {
            get
            {
                if (instance == null)
                    instance = new MD5Value();
                return instance;
            }
        }

        private Dictionary<string, int> values = new Dictionary<string, int>();
        private Dictionary<string, string> digests = new Dictionary<string, string>();

        public int SetInt(string key, int value)
        {
            values[key] = value;
            digests[key] = Digest(key, value);
            return value;
        }

        public int AddToInt(string key, int delta)
        {
            // A key never set reads 0, so AddToInt("coin", 5) on a new key stores 5 together with
            // its digest.
            return SetInt(key, GetInt(key) + delta);
        }

        public int GetInt(string key)
        {
            int value;
            string digest;
            if (values.TryGetValue(key, out value) && digests.TryGetValue(key, out digest) && digest == Digest(key, value))
                return value;

            return 0;
        }

        private static string Digest(string key, int value)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Key and value are joined as "coin:5" before hashing, so the same value under
                // another key gives another digest.
                return System.Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(key + ":" + value)));
            }
        }
    }
}
