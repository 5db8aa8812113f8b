/*
 * Checks Module1's pointer-based helpers against known results: MD5 round steps against the
 * library MD5, CTimeSpan accessors, checked integer arithmetic that returns an error code,
 * HRESULT_FROM_WIN32 and AlignUp, the instance ID, and a reference-counted lock. The class is
 * unsafe because every helper takes or writes through raw pointers to locals or pinned array
 * elements.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Tests
{
    public unsafe class ModuleTests
    {
        /// <summary>
        /// Failure code the checked arithmetic helpers return on overflow; the unchecked cast keeps
        /// its high bit, making it a negative int.
        /// </summary>
        private const int ArithmeticOverflow = unchecked((int)0x80070216);

        /// <summary>
        /// Shared signature of the four transform steps, so one loop can pick the step for each
        /// round; the test passes the first pointer as null.
        /// </summary>
        private delegate void Md5Step(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T);

        [Fact]
        public void Md5StepsGiveTheDigestOfAbc()
        {
            byte[] message = Encoding.ASCII.GetBytes("abc");
            var block = new byte[64];
            message.CopyTo(block, 0);
            // Pads the one-block message: a 0x80 byte right after "abc" and zeros up to the length
            // field.
            block[message.Length] = 0x80;
            // Bit length 3 * 8 = 24, as a little-endian 64-bit value in the block's last 8 bytes.
            BitConverter.GetBytes((ulong)message.Length * 8).CopyTo(block, 56);
            uint[] words = Enumerable.Range(0, 16).Select(w => BitConverter.ToUInt32(block, 4 * w)).ToArray();
            uint[] shifts = { 7, 12, 17, 22, 5, 9, 14, 20, 4, 11, 16, 23, 6, 10, 15, 21 };
            var steps = new Md5Step[] { Module1.TransformF, Module1.TransformG, Module1.TransformH, Module1.TransformI };
            uint[] start = { 0x67452301, 0xefcdab89, 0x98badcfe, 0x10325476 };
            uint[] r = (uint[])start.Clone();

            for (int i = 0; i < 64; i++)
            {
                int round = i / 16;
                // Message word order per round; for example, step 17 in round 1 uses (5 * 17 + 1)
                // % 16 = 6.
                int word = new[] { i, 5 * i + 1, 3 * i + 5, 7 * i }[round] % 16;
                // The step constant is the integer part of |sin(i + 1)| * 2^32; for i = 0 that is
                // 3614090360, 0xd76aa478.
                uint sine = (uint)(long)(Math.Abs(Math.Sin(i + 1)) * 4294967296.0);
                // Rotates the target register through indices 0, 3, 2, 1. For i = 1 the step
                // updates r[3] and takes r[0], r[1], r[2] as B, C, D.
                int a = (4 - i % 4) % 4;
                // Pins the element so its address can be passed as uint* and the step can update
                // it in place.
                fixed (uint* pa = &r[a])
                {
                    steps[round](null, pa, r[(a + 1) % 4], r[(a + 2) % 4], r[(a + 3) % 4], words[word], shifts[4 * round + i % 4], sine);
                }
            }
            // Adds the start values back, then lays the four words out little-endian as the
            // 16-byte digest.
            byte[] digest = r.Select((v, n) => v + start[n]).SelectMany(BitConverter.GetBytes).ToArray();

            Assert.Equal(MD5.Create().ComputeHash(message), digest);
        }

        [Fact]
        public void TimeSpanPartsTruncateTowardZero()
        {
            ATL.CTimeSpan span;
            // 1 day 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 = 93784 seconds and 93784 / 60 =
            // 1563 whole minutes.
            Module1.ConstructTimeSpan(&span, 1, 2, 3, 4);
            Assert.Equal(new long[] { 93784, 1, 1563, 4 },
                new long[] { Module1.GetTotalSeconds(&span), Module1.GetDays(&span), Module1.GetTotalMinutes(&span), Module1.GetSeconds(&span) });

            // All parts -1 give -90061 seconds, and the minutes come out as -1501, not -1502,
            // which shows truncation toward zero.
            Module1.ConstructTimeSpan(&span, -1, -1, -1, -1);
            Assert.Equal(new long[] { -90061, -1, -1501, -1 },
                new long[] { Module1.GetTotalSeconds(&span), Module1.GetDays(&span), Module1.GetTotalMinutes(&span), Module1.GetSeconds(&span) });
        }

        [Fact]
        public void CheckedArithmeticOverflowReturnsTheErrorAndLeavesTheResult()
        {
            uint u32 = 7;
            ulong u64 = 7;
            int i32 = 7;
            // uint.MaxValue + 1 and 65536 * 65536 each need 2^32, one past the 32-bit range.
            Assert.Equal(ArithmeticOverflow, Module1.AddUInt32(&u32, uint.MaxValue, 1));
            Assert.Equal(ArithmeticOverflow, Module1.MultiplyUInt32(&u32, 65536, 65536));
            Assert.Equal(ArithmeticOverflow, Module1.AddUInt64(&u64, ulong.MaxValue, 1));
            Assert.Equal(ArithmeticOverflow, Module1.MultiplyUInt64(&u64, 1UL << 32, 1UL << 32));
            Assert.Equal(ArithmeticOverflow, Module1.AddInt32(&i32, int.MaxValue, 1));
            Assert.Equal(ArithmeticOverflow, Module1.AddInt32(&i32, int.MinValue, -1));
            // Every failed call must leave the output at its prior value of 7.
            Assert.Equal((7u, 7ul, 7), (u32, u64, i32));
        }

        [Fact]
        public void CheckedArithmeticInRangeWritesTheResult()
        {
            uint u32 = 7;
            ulong u64 = 7;
            int i32 = 7;
            Assert.Equal(0, Module1.AddUInt32(&u32, uint.MaxValue - 1, 1));
            Assert.Equal(uint.MaxValue, u32);
            // 65535 * 65537 = 2^32 - 1, exactly the largest uint.
            Assert.Equal(0, Module1.MultiplyUInt32(&u32, 65535, 65537));
            Assert.Equal(uint.MaxValue, u32);
            Assert.Equal(0, Module1.AddUInt64(&u64, ulong.MaxValue - 1, 1));
            Assert.Equal(ulong.MaxValue, u64);
            Assert.Equal(0, Module1.MultiplyUInt64(&u64, 0, ulong.MaxValue));
            Assert.Equal(0ul, u64);
            // 2^31 * 2^32 = 2^63 still fits in a ulong.
            Assert.Equal(0, Module1.MultiplyUInt64(&u64, 1UL << 31, 1UL << 32));
            Assert.Equal(1UL << 63, u64);
            Assert.Equal(0, Module1.AddInt32(&i32, int.MaxValue - 1, 1));
            Assert.Equal(int.MaxValue, i32);
            Assert.Equal(0, Module1.AddInt32(&i32, -5, 3));
            Assert.Equal(-2, i32);
        }

        [Fact]
        public void HResultFromWin32AndAlignUp()
        {
            // A nonzero code gains the 0x8007 high word with the code in the low word, while zero
            // stays zero.
            Assert.Equal(unchecked((int)0x80070005), Module1.HRESULT_FROM_WIN32(5));
            Assert.Equal(0, Module1.HRESULT_FROM_WIN32(0));
            // 13 rounds up to the next multiple of 8, giving 16; an already aligned 16 is
            // unchanged.
            Assert.Equal(16, Module1.AlignUp(13, 8));
            Assert.Equal(16, Module1.AlignUp(16, 8));
        }

        [Fact]
        public void InstanceIdIsBelow9999AndStaysWithinOneSecond()
        {
            long second;
            int first, again;
            // Retries until both calls fall within one Unix second, because the ID may differ
            // across seconds.
            do
            {
                second = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                first = Module1.GetInstanceID();
                again = Module1.GetInstanceID();
            }
            while (DateTimeOffset.UtcNow.ToUnixTimeSeconds() != second);

            Assert.InRange(first, 0, 9998);
            Assert.Equal(first, again);
        }

        [Fact]
        public void LockObjectLivesFromTheFirstReferenceToTheLast()
        {
            // Two references and one release leave the lock alive; the second release ends it, so
            // entering fails.
            Module1.AddLockReference();
            Module1.AddLockReference();
            Assert.True(Module1.TryEnterLock());
            Assert.True(Module1.TryExitLock());

            Module1.ReleaseLockReference();
            Assert.True(Module1.IsLockInitialized());
            Module1.ReleaseLockReference();
            Assert.False(Module1.TryEnterLock());
        }
    }
}
