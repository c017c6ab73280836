#if UNITY_STANDALONE_OSX
using UnityEngine;
#endif

namespace DevToDev
{
    public class MacOSHelper
    {
        public static string dtd_g()
        {
            return null;
        }

        public static string dtd_o()
        {
            return null;
        }

        public static string dtd_p()
        {
            return null;
        }

        public static string dtd_a()
        {
            return null;
        }

        public static string dtd_e()
        {
            return null;
        }

        public static string dtd_f()
        {
            return null;
        }

        public static string dtd_d()
        {
            return null;
        }

        public static void dtd_z()
        {
            return;
        }

        public static string dtd_i(string key)
        {
            return null;
        }

        public static void dtd_j(string text)
        {
        }
    }
}
