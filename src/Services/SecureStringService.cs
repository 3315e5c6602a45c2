/*
 * Converts between plain strings and SecureString, and hashes a SecureString's characters with
 * SHA-512 into Base64 text.
 */
namespace WindowsFirewallControl.Services
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Cryptography;

    /// <summary>
    /// Manipulates the SecureString class
    /// </summary>
    internal class SecureStringService
    {
        internal static string HashSecureString(SecureString secureString)
        {
            // Makes the caller's SecureString read-only as a side effect, so later AppendChar
            // calls on it throw.
            secureString.MakeReadOnly();
            byte[] bytes;
            SHA512Cng sha512 = new SHA512Cng();
            IntPtr sstrPtr = IntPtr.Zero;
            try
            {
                // A BSTR stores UTF-16 at two bytes per character, so "ab" yields the four bytes
                // 61 00 62 00 that get hashed.
                bytes = new byte[secureString.Length * 2];
                sstrPtr = Marshal.SecureStringToBSTR(secureString);
                Marshal.Copy(sstrPtr, bytes, 0, bytes.Length);
            }
            finally
            {
                // Zeroes and frees the unmanaged copy even if the copy step fails.
                Marshal.ZeroFreeBSTR(sstrPtr);
            }

            byte[] hash = sha512.ComputeHash(bytes);
            sha512.Dispose();

            // The 64-byte digest becomes an 88-character Base64 string.
            return Convert.ToBase64String(hash);
        }

        internal static SecureString StringToSecureString(string input)
        {
            char[] inputCharArray = input.ToCharArray();

            SecureString secureString = new SecureString();

            foreach (char c in inputCharArray)
            {
                secureString.AppendChar(c);
            }

            return secureString;
        }

        internal static string SecureStringToString(SecureString secureString)
        {
            IntPtr bstr = Marshal.SecureStringToBSTR(secureString);

            try
            {
                return Marshal.PtrToStringBSTR(bstr);
            }
            finally
            {
                Marshal.FreeBSTR(bstr);
            }
        }
    }
}
