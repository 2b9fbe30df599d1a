/*
 * Exposes the parsed command-line values the client needs: two mode flags decided only by whether
 * their switch is present, and the text and passphrase read by name through the inherited lookup.
 */
using System;
using syraVo.Util.ArgumentsParser;

namespace syraVo.Util.CryptoString.Client
{
    class CommandLineArguments : InputArguments
    {
        public CommandLineArguments(string[] args) : base(args)
        {
        }

        public bool DoEncrypt
        {
            get
            {
                return GetBoolValue("-e");
            }
        }

        public bool DoDecrypt
        {
            get
            {
                return GetBoolValue("-d");
            }
        }

        public String String
        {
            get
            {
                return GetValue("string");
            }
        }

        public String Secret
        {
            get
            {
                return GetValue("secret");
            }
        }

        /// <summary>
        /// Presence alone decides the result: the value found under the key is discarded, so only
        /// whether the key exists counts.
        /// </summary>
        protected bool GetBoolValue(String key)
        {
            String value;
            if (!this.ContainsKey(key, out value))
            {
                return false;
            }

            return true;
        }

    }
}
