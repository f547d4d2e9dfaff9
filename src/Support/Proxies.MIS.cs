using System;

namespace Support
{
    // Proxies of Reports/MIS: each is the ordinary call its name and call sites show.

    internal static partial class SingletonHolder96
    {
        internal static string Current() { return Environment.NewLine; }
    }
}
