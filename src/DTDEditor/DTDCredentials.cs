/*
 * Holds one platform's key and secret as a record that XmlSerializer can write, with each field
 * stored as an attribute named platform, key or secret; the parameterless constructor lets the
 * serializer create an instance before filling it.
 */
using System;
using System.Xml.Serialization;

namespace DTDEditor
{
    [Serializable]
    public class DTDCredentials
    {
        #region Variebles

        [XmlAttribute("platform")]
        public DTDPlatform Platform;

        [XmlAttribute("key")]
        public string Key;

        [XmlAttribute("secret")]
        public string Secret;

        #endregion

        #region Constructor

        public DTDCredentials()
        {
            // A record built without arguments starts as Android with empty, non-null key and
            // secret strings.
            Platform = DTDPlatform.Android;
            Key = string.Empty;
            Secret = string.Empty;
        }

        public DTDCredentials(DTDPlatform platform, string key, string secret)
        {
            Platform = platform;
            Key = key;
            Secret = secret;
        }

        #endregion
    }
}
