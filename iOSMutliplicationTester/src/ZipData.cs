/*
 * Declares a private serializable holder pairing a size with a byte array.
 */
using System;

namespace iOSMutliplicationTester
{
    public class ZipData
    {
        [Serializable]
        private class ZippedDataDescriptor
        {
            public int Size;
            public byte[] Data;
        }
    }
}
