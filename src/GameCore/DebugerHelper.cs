/*
 * Static helper holding a name-to-Debuger dictionary and a GetLogger lookup by name.
 */
using System.Collections.Generic;

namespace GameCore
{
    public class DebugerHelper
    {
        static Dictionary<string, Debuger> loggerMapping = new Dictionary<string, Debuger>();

        public static Debuger GetLogger(string name)
        {
            return null;
        }

    }
}
