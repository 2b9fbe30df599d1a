/*
 * Maps command-line tokens to values: each dash-prefixed token becomes a key with its dashes
 * stripped, and a directly following token without a dash becomes its value, otherwise null.
 */
using System;
using System.Collections.Generic;

namespace syraVo.Util.ArgumentsParser
{
    class InputArguments
    {
        private Dictionary<String, String> arguments = new Dictionary<String, String>();

        public InputArguments(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (!args[i].StartsWith("-"))
                {
                    continue;
                }

                String key = args[i].TrimStart('-');
                String value = null;

                if (i + 1 < args.Length && !args[i + 1].StartsWith("-"))
                {
                    value = args[++i];
                }

                // A repeated key keeps its last value, so "-e -string abc" yields e=null and
                // string=abc.
                arguments[key] = value;
            }
        }

        /// <summary>
        /// Returns null both for an absent key and for a flag given without a value.
        /// </summary>
        protected String GetValue(String key)
        {
            String value;
            ContainsKey(key, out value);
            return value;
        }

        protected Boolean ContainsKey(String key, out String value)
        {
            return arguments.TryGetValue(key.TrimStart('-'), out value);
        }
    }
}
