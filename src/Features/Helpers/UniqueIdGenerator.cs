/*
 * Builds a random string of exactly maxLength characters from lowercase letters and digits, using
 * a cryptographic random number generator.
 */
using System.Text;
using System.Security.Cryptography;

namespace CrmWebApi.Application.Features.Helpers;

internal class UniqueIdGenerator
{
    public static string GetUniqueKey(int maxLength)
    {
        var chars = new char[62];
        string alphabet;
        alphabet = "abcdefghijklmnopqrstuvwxyz1234567890";
        chars = alphabet.ToCharArray();
        var size = maxLength;
        var data = new byte[1];

        var crypto = new RNGCryptoServiceProvider();
        crypto.GetNonZeroBytes(data);
        size = maxLength;
        data = new byte[size];
        crypto.GetNonZeroBytes(data);
        var result = new StringBuilder(size);
        foreach (var b in data)
        {
            // Each non-zero byte (1 to 255) picks a character by taking it modulo 36; for example,
            // byte 37 gives 37 % 36 = 1, which is 'b'.
            result.Append(chars[b % chars.Length]);
        }

        return result.ToString();
    }
}
