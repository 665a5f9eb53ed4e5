/*
 * Runs the fingerprint driver against a VirtualSensor. Each test detaches every sensor, attaches a
 * new one, starts the driver with a fixed list of users and places reads on the sensor. StartWith
 * attaches the user source and the handlers before Start, so they are in place before any read
 * arrives. One test checks identification before and after a restart. The other traces the step
 * codes and the saved template through a failed enrolment and a successful one.
 */
using BioMini;
using QuabeLor.Core.Hardware.Suprema;
using QuabeLor.Tests.Helpers.Hardware;
using QuabeLor.Tests.Helpers.Sdk;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using BioMiniDriver = QuabeLor.Core.Hardware.Suprema.BioMini;

namespace QuabeLor.Tests
{
    /// <summary>
    /// The BioMini fingerprint driver composed by MEF, reading the virtual sensor of the scanner SDK stand-in
    /// (stubs/BioMini).
    /// </summary>
    public class BioMiniTests
    {
        /// <summary>
        /// The same seed and size give the same bytes on each call, because System.Random with a
        /// fixed seed yields a fixed sequence.
        /// </summary>
        private static byte[] Template(int seed, int size)
        {
            var t = new byte[size];
            new Random(seed).NextBytes(t);
            return t;
        }

        private static BioMiniDriver StartWith(VirtualSensor sensor, Action<BioMiniDriver> subscribe, params UserFingerprint[] users)
        {
            var bio = Hardware.Compose<BioMiniDriver>();
            // The driver gets the enrolled users through this event. Each call builds a new list
            // from the same params array.
            bio.SupremaFingerprints += () => users.ToList();
            // Empty handlers: these tests do not check group membership.
            bio.JoinGroupHardwareBiomini += id => { };
            bio.LeaveGroupHardwareBiomini += id => { };
            subscribe(bio);
            bio.Start();
            return bio;
        }

        [Fact]
        public void IdentifiesAFingerAmongTheLoadedUsers()
        {
            VirtualSensor.DetachAll();
            var sensor = VirtualSensor.Attach();
            // User 5 stores this 768-byte template and user 3 one from another seed, so only user
            // 5 can match.
            var finger = Template(5, 768);
            var found = new ConcurrentQueue<long>();
            var bio = StartWith(sensor, b => b.NewUser += found.Enqueue,
                new UserFingerprint { utilizadorID = 3, fingerprints = new List<byte[]> { Template(4, 768) } },
                new UserFingerprint { utilizadorID = 5, fingerprints = new List<byte[]> { finger } });

            // The read is the second 384-byte half of user 5's template with its first byte
            // flipped (XOR 0xFF). A match must therefore tolerate a read that differs from the
            // stored bytes.
            var read = finger.Skip(384).ToArray();
            read[0] ^= 0xFF;
            // The second argument is the read quality. The enrol test shows 40 refused and 80
            // accepted.
            sensor.PutFinger(read, 80);

            Assert.True(Wait.Until(() => found.Count == 1));
            Assert.Equal(5, found.Single());

            // Stopped and started again, it identifies the next finger too.
            bio.Stop();
            bio.Start();
            sensor.PutFinger(read, 80);
            Assert.True(Wait.Until(() => found.Count == 2));
            bio.Stop();
        }

        [Fact]
        public void EnrolRejectsPoorReadsAndAnotherUsersFingerThenSavesTheTwoReads()
        {
            VirtualSensor.DetachAll();
            var sensor = VirtualSensor.Attach();
            var other = Template(7, 768);
            var steps = new ConcurrentQueue<string>();
            byte[] saved = null;
            var bio = StartWith(sensor, b =>
            {
                // Each step is recorded as "step:code". A refused read keeps its step and carries
                // a nonzero code.
                b.FingerReaded += (quality, n, code) => steps.Enqueue(n + ":" + code);
                // saved is set only when the callback names user 9 and finger count 1, and is null
                // otherwise. The handler always reports success.
                b.GuardaTemplate += (id, fp, dedos) => { saved = id == 9 && dedos == 1 ? fp : null; return true; };
            }, new UserFingerprint { utilizadorID = 5, fingerprints = new List<byte[]> { other } });

            // The first half of user 5's stored template, offered while enrolling user 9, so the
            // driver sees another user's finger.
            var otherRead = other.Take(384).ToArray();
            bio.RegistarBiometriaClient(9, 1);
            // Expected trace: registering gives "0:0", this quality-40 read gives "0:1" and stays
            // at step 0, and the two 80 reads give "1:0" and "2:0".
            sensor.PutFinger(otherRead, 40);
            sensor.PutFinger(otherRead, 80);
            sensor.PutFinger(otherRead, 80);
            Assert.True(Wait.Until(() => steps.Contains("2:0")));
            bio.GravarBiometriaClient(9, 1);
            // Saving fails with code 11 because both accepted reads belong to user 5. The
            // assertion at the end shows nothing further is recorded before the next registration.
            Assert.True(Wait.Until(() => steps.Contains("99:11")));

            var mine = Template(6, 384);
            bio.RegistarBiometriaClient(9, 1);
            // Two quality-90 reads from a template no user holds advance straight through steps 1
            // and 2.
            sensor.PutFinger(mine, 90);
            sensor.PutFinger(mine, 90);
            Assert.True(Wait.Until(() => steps.Count(s => s == "2:0") == 2));
            bio.GravarBiometriaClient(9, 1);

            Assert.True(Wait.Until(() => steps.Contains("99:0")));
            Assert.Equal(new[] { "0:0", "0:1", "1:0", "2:0", "99:11", "0:0", "1:0", "2:0", "99:0" }, steps);
            // Only the first 768 saved bytes are compared: the two accepted 384-byte reads in
            // order. Anything the driver appends after them is not checked.
            Assert.Equal(mine.Concat(mine), saved.Take(768));
            bio.Stop();
        }
    }
}
