/*
 * Computes the MD5 hash of the UTF-8 bytes of txt and formats it as 32 lowercase hex digits by
 * removing BitConverter's dashes. A null txt throws from GetBytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Privovia.Tools
{
    public abstract class Crypto
    {
        public static string GetMd5(string txt)
        {
            var collection = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(txt));

            return BitConverter
                .ToString(collection)
                .Replace("-", String.Empty)
                .ToLower();
         }
    }
}
