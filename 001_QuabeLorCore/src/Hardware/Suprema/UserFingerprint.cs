using System.Collections.Generic;

namespace QuabeLor.Core.Hardware.Suprema
{
    /// <summary>
    /// A user's stored fingerprints: each entry holds the two 384-byte templates of one finger. A struct, so
    /// List.Find returns a default (utilizadorID 0) when the user is not there.
    /// </summary>
    public struct UserFingerprint
    {
        public long utilizadorID;
        public uint V1UserID;
        public List<byte[]> fingerprints;
    }
}
