// Stand-in for the MMGuard memory-guard plugin, written for this project; not the library's code.
// CSecureVar<T> keeps an int/long/float/double/bool value XORed with a random per-instance mask;
// other types are kept as they are.
using System;

namespace MMGuard
{
    [Serializable]
    public class CSecureVar<T>
    {
        private static readonly Random random = new Random();

        private long mask;
        private long masked;   // masked bits for the numeric types
        private T plain;       // any other type

        public CSecureVar()
        {
            lock (random) mask = random.NextInt64();
            Set(default(T));
        }

        public T Get()
        {
            long bits = masked ^ mask;
            object v;
            if (typeof(T) == typeof(int)) v = (int)bits;
            else if (typeof(T) == typeof(long)) v = bits;
            else if (typeof(T) == typeof(float)) v = BitConverter.Int32BitsToSingle((int)bits);
            else if (typeof(T) == typeof(double)) v = BitConverter.Int64BitsToDouble(bits);
            else if (typeof(T) == typeof(bool)) v = bits != 0;
            else return plain;
            return (T)v;
        }

        public void Set(T value)
        {
            object v = value;
            long bits;
            if (typeof(T) == typeof(int)) bits = (int)v;
            else if (typeof(T) == typeof(long)) bits = (long)v;
            else if (typeof(T) == typeof(float)) bits = BitConverter.SingleToInt32Bits((float)v);
            else if (typeof(T) == typeof(double)) bits = BitConverter.DoubleToInt64Bits((double)v);
            else if (typeof(T) == typeof(bool)) bits = (bool)v ? 1 : 0;
            else { plain = value; return; }
            masked = bits ^ mask;
        }
    }
}
