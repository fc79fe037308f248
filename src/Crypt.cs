/*
 * XORs the ASCII bytes of a value's string form with a repeating key, so the same key applied
 * twice restores the text; Key must be set before either call.
 */
using System;
using System.Text;

public sealed class Crypt
{
public static byte[] mKey;

    public static String Key
    {
        private get { return Encoding.ASCII.GetString(mKey); }
        set { mKey = Encoding.ASCII.GetBytes(value); }
    }

    public static byte[] Encrypt(Object originalStr)
    {
        string ori = originalStr.ToString();
        byte[] o = Encoding.ASCII.GetBytes(ori);
        

        for (int x = 0; x < o.Length; x++)
        {
            // The key repeats: with a 3-byte key, data byte 4 is mixed with key byte 1 (4 % 3).
            o[x] = (byte)(o[x] ^ mKey[x % mKey.Length]);
        }
        return o;
    }

    public static String Decrypt(byte[] encrypted)
    {
        for (int x = 0; x < encrypted.Length; x++)
        {
            // Works in place, so the caller's array is overwritten with the plain bytes.
            encrypted[x] = (byte)(encrypted[x] ^ mKey[x % mKey.Length]);
        }
        return Encoding.ASCII.GetString(encrypted);
    }
}
