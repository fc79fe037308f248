/*
 * Produces pseudo-random numbers from one shared instance, created on first use, whose
 * sixteen-word state is filled from System.Random seeded with the clock ticks. Every static Range
 * and Next overload draws one 32-bit word from WELLRND512a, then reduces it by modulo or scales it
 * into [0,1).
 */
using System;


public class MTRandom
{

    private static MTRandom _instance;

    /// <summary>
    /// WELLRND512a masks its indices with 15, so it relies on R being 16.
    /// </summary>
    static readonly int R = 16;

    private uint[] state = new uint[R];
    /// <summary>
    /// Position in the circular state buffer, kept in 0..15 by the &amp; 15 masks.
    /// </summary>
    private uint index = 0;

    private static MTRandom mInst
    {
        get { return _instance ?? (_instance = new MTRandom()); }
    }

    private MTRandom()
    {
        Init();
    }

    public void Init()
    {
        index = 0;

        Random random = new Random((int)DateTime.Now.Ticks);
        for (var i = 0; i < R; i++)
        {
            state[i] = (uint)random.Next();
        }
    }
    public void Init(int seed)
    {
        index = 0;

        Random random = new Random(seed);

        for (var i = 0; i < R; i++)
        {
            state[i] = (uint)random.Next();
        }
    }

    public static uint Range(uint minValue, uint maxValue)
    {
        // The result lies in [minValue, maxValue), and equal bounds divide by zero; for example,
        // min 10, max 20 and a draw of 37 give 37 % 10 + 10 = 17.
        return mInst.WELLRND512a() % (maxValue - minValue) + minValue;
    }

    public static int Range(int minValue, int maxValue)
    {
        return (int)((long)mInst.WELLRND512a() % (maxValue - minValue) + minValue);
    }

    public static float Range(float minValue, float maxValue)
    {
        // Dividing by 2^32 maps the word into [0,1) before scaling; for example, a draw of 2^31
        // gives 0.5, so Range(0f, 10f) returns 5.
        return (float)(mInst.WELLRND512a() / 4294967296.0 * (maxValue - minValue)) + minValue;
    }

    public static double Range(double minValue, double maxValue)
    {
        return (mInst.WELLRND512a() / 4294967296.0 * (maxValue - minValue)) + minValue;
    }

    public static uint Next()
    {
        return mInst.WELLRND512a();
    }

    public static uint Next(uint maxValue)
    {
        return mInst.WELLRND512a() % maxValue;
    }

    public static int Next(int maxValue)
    {
        return (int)((long)mInst.WELLRND512a() % maxValue % Int32.MaxValue);
    }

    private uint WELLRND512a()
    {
        uint a = state[index];
        uint c = state[(index + 13) & 15];
        uint b = a ^ c ^ (a << 16) ^ (c << 15);
        c = state[(index + 9) & 15];
        c ^= (c >> 11);
        a = state[index] = b ^ c;
        uint d = a ^ ((a << 5) & 0xDA442D24U);
        // Adding 15 and masking steps the index back by one, so 0 wraps to 15.
        index = (index + 15) & 15;
        a = state[index];
        state[index] = a ^ b ^ d ^ (a << 2) ^ (b << 18) ^ (c << 28);
        return state[index];
    }
}
