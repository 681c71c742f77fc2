/*
 * Tests a refused sign-in with a wrong password, the MSync named lock, and the Module1 time
 * conversions.
 */
using System;
using System.Threading;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class ManagerTests
    {
        [Fact]
        public void AWrongPasswordIsRefused()
        {
            using (TestServer server = new TestServer())
            {
                server.NewUser("bob").Dispose();
                using (ManagerWrapper manager = new ManagerWrapper(server.Config("bob", "wrong")))
                    Assert.Throws<UnauthorizedAccessException>(() => manager.Login());
            }
        }

        [Fact]
        public void MSyncIsReentrantAndExcludesAnotherThread()
        {
            bool otherGotIn = false;
            // The other thread sets the flag only after it acquires the same-named lock.
            Thread other = new Thread(() => { using (new MSync("test lock", "other")) otherGotIn = true; });
            using (new MSync("test lock", "first"))
            {
                // Taking the same-named lock again on the same thread must return rather than
                // block.
                using (new MSync("test lock", "again on the same thread")) { }
                other.Start();
                // The 300 ms join timing out shows the other thread is held off while the lock is
                // taken.
                Assert.False(other.Join(300));
                Assert.False(otherGotIn);
            }
            // Once the lock is released, the waiting thread gets in and finishes.
            Assert.True(other.Join(5000));
            Assert.True(otherGotIn);
        }

        [Fact]
        public void TimeConversionsRoundTrip()
        {
            DateTime time = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Local);
            Assert.Equal(time, Module1.ToDateTime(Module1.ToNativeTime(time)));
            // Native time is zero at midnight UTC on the first day of 1970.
            Assert.Equal(0L, Module1.ToNativeTime(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
            Assert.Equal(2451545.0, Module1.DateTimeToJD(new DateTime(2000, 1, 1, 12, 0, 0)));
            // The Julian-day round trip is checked within 1 ms, allowing for rounding in the
            // fractional day.
            Assert.Equal(time, Module1.DateTimeFromJD(Module1.DateTimeToJD(time)), TimeSpan.FromMilliseconds(1));
            // The result is converted to Local kind and equals the original local time.
            Assert.Equal(DateTimeKind.Local, Module1.ConvertDateDataToTime(time.ToUniversalTime()).Kind);
            Assert.Equal(time, Module1.ConvertDateDataToTime(time.ToUniversalTime()));
        }
    }
}
