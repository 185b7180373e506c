/*
 * Turns a password into a Base64 string that holds a random salt followed by a PBKDF2 result, and
 * checks a password against such a string by deriving again with the stored salt. Hash and Verify
 * must share the sizes and iteration count, because the string stores only salt and hash.
 */
using System;
using System.Security.Cryptography;

namespace WebMarketing
{
    // lozinka se sprema kao Base64 od soli i PBKDF2 (SHA-256) sažetka (48 znakova), a ne kao čisti tekst
    public static class PasswordHash
    {
        const int SaltSize = 16, HashSize = 20, Iterations = 100000;

        public static string Hash(string password)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, SaltSize, Iterations, HashAlgorithmName.SHA256))
            {
                byte[] stored = new byte[SaltSize + HashSize];
                pbkdf2.Salt.CopyTo(stored, 0);
                pbkdf2.GetBytes(HashSize).CopyTo(stored, SaltSize);
                return Convert.ToBase64String(stored);
            }
        }

        public static bool Verify(string password, string stored)
        {
            // Text that is not Base64, or that decodes to fewer than 36 bytes, throws here or in
            // the loop below instead of returning false.
            byte[] bytes = Convert.FromBase64String(stored);
            byte[] salt = new byte[SaltSize];
            Array.Copy(bytes, salt, SaltSize);

            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
            {
                byte[] hash = pbkdf2.GetBytes(HashSize);
                int difference = 0;
                // Every byte is compared and mismatches are ORed together, so the time taken does
                // not depend on where the first mismatch is.
                for (int i = 0; i < HashSize; i++) { difference |= hash[i] ^ bytes[SaltSize + i]; }
                return difference == 0;
            }
        }
    }
}
