// Stand-in for the Soomla core (Soomla), which no registry serves: only the error log that the store's handler calls.
using System;

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogError(string tag, string message)
        {
            Console.Error.WriteLine(tag + ": " + message);
        }
    }
}
