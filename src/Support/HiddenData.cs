using System;

namespace Support
{
    // The product's own strings, numbers and key material are kept out of this source. These
    // classes stand where the files read them: every member throws, nothing is decoded here.

    internal static class EmbeddedStringReader
    {
        internal static string ReadString(int Offset) { throw HiddenData.Missing("string", Offset); }
        internal static string Get(int Offset) { throw HiddenData.Missing("string", Offset); }
    }

    internal static class EmbeddedBlobReader
    {
        internal static int ReadInt(int Offset) { throw HiddenData.Missing("number", Offset); }
        internal static int Lookup(int Offset) { throw HiddenData.Missing("number", Offset); }
        internal static double ReadDouble(int Offset) { throw HiddenData.Missing("number", Offset); }
    }

    internal static class PayloadHolder
    {
        internal static byte[] Payload { get { throw HiddenData.Missing("payload", 0); } }
    }

    internal static class HiddenData
    {
        internal static NotSupportedException Missing(string Kind, int Offset)
        {
            return new NotSupportedException(string.Format("Hidden {0} {1} is not part of this source.", Kind, Offset));
        }
    }
}

namespace sydaRio.Class.Utility
{
    internal static class Resource1
    {
        internal static string _8c5234f127acd94a65c9ba65155a5e48() { throw Support.HiddenData.Missing("resource", 0); }
    }
}
