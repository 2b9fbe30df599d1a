/*
 * Console entry point that encrypts or decrypts one string with a passphrase and prints the
 * result. Main reads the parsed arguments and requires exactly one of the two modes plus a
 * non-empty string and secret; otherwise it shows help, which ends the process. ShowEncrypt and
 * ShowDecrypt call Context and then read its status text, so the status must be read after the
 * call that set it. Output colours are changed only for the duration of each message, and the
 * previous console colours are put back before returning.
 */
using System;
using System.Collections.Generic;
using syraVo.Util.CryptoString.Core;

namespace syraVo.Util.CryptoString.Client
{
    class Program
    {
        static void Main(String[] args)
        {

            CommandLineArguments commandLineArguments = new CommandLineArguments(args);

            Boolean doEncrypt           = false;
            Boolean doDecrypt           = false;

            if (commandLineArguments.DoEncrypt)  { doEncrypt           = true; }
            if (commandLineArguments.DoDecrypt)  { doDecrypt           = true; }            

            // Both flags or neither is rejected; because ShowHelp exits, execution past this block
            // means exactly one mode was chosen.
            if ((doEncrypt && doDecrypt) || (!doEncrypt && !doDecrypt))
            {
                ShowHelp();
            }


            // Get the string to encrypt or decrypt
            String value = commandLineArguments.String;
            String secret = commandLineArguments.Secret;

            // Null and empty are treated alike, so a missing -string or -secret ends here through
            // ShowHelp.
            if (String.IsNullOrEmpty(value))
            {
                ShowHelp();
            }

            if (String.IsNullOrEmpty(secret))
            {
                ShowHelp();
            }

            // The else-if branch is reached only for decrypt, since the mode check above
            // guarantees that exactly one flag is true.
            if (doEncrypt)
            {
                ShowEncrypt(value, secret);
            }
            else if (doDecrypt)
            {
                ShowDecrypt(value, secret);
            }

        }

        static void ShowDecrypt(String messageToDecrypt, String secret)
        {
            // Decrypt runs before the status is read below; only the exact text "OK" counts as
            // success, and any other status is printed in red as an error.
            var decryptedString = Context.Decrypt(messageToDecrypt, secret);

            ConsoleColor originalForeGroundColor = Console.ForegroundColor;
            ConsoleColor originalBackGroundColor = Console.BackgroundColor;

            Console.BackgroundColor = ConsoleColor.Black;

            if (Context.GetStatus == "OK")
            {
                Console.ForegroundColor = ConsoleColor.White;
                Console.WriteLine(decryptedString);
            }
            else
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine();
                WordWrap("ERR: " + Context.GetStatus, 8);
                Console.WriteLine();
            }

            // Colours are restored on both the success and error paths, so the terminal keeps the
            // settings it had before the call.
            Console.ForegroundColor = originalForeGroundColor;
            Console.BackgroundColor = originalBackGroundColor;
        }

        static void ShowEncrypt(String messageToEncrypt, String secret)
        {
                                    
            var encryptedString = Context.Encrypt(messageToEncrypt, secret);

            ConsoleColor originalForeGroundColor = Console.ForegroundColor;
            ConsoleColor originalBackGroundColor = Console.BackgroundColor;

            Console.BackgroundColor = ConsoleColor.Black;

            // Same status handling as ShowDecrypt; only the Context call differs.
            if (Context.GetStatus == "OK")
            {
                Console.ForegroundColor = ConsoleColor.White;
                Console.WriteLine(encryptedString);
            }
            else
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine();
                WordWrap("ERR: " + Context.GetStatus, 8);
                Console.WriteLine();
            }

            Console.ForegroundColor = originalForeGroundColor;
            Console.BackgroundColor = originalBackGroundColor;

        }

        static void ShowHeader()
        {
            ConsoleColor originalForeGroundColor = Console.ForegroundColor;

            Console.ForegroundColor = ConsoleColor.Green;

            Console.WriteLine();
            Console.WriteLine("*****  CryptoString (c) 2018 by syraVo.example *****");
            Console.WriteLine();

            Console.ForegroundColor = originalForeGroundColor;
        }

        static void ShowHelp()
        {

            ConsoleColor originalForeGroundColor = Console.ForegroundColor;

            ShowHeader();

            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine("This tool will generate random salt and IV values each time.");
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.WriteLine();
            WordWrap("Since salt and IV must be the same between the encryption and decryption of a given string, the salt and IV is prepended to the cipher text upon encryption and extracted from it again in order to perform the decryption. The result of this is that encrypting the exact same plaintext with the exact same password gives an entirely different ciphertext result each time.", 8);

            Console.WriteLine();
            Console.ForegroundColor = ConsoleColor.White;

            WordWrap("Usage:   CryptoString -e|-d -string <StringToEncryptOrDecrypt> -secret <SecretPassPhrase>", 8);
            Console.WriteLine("");
            WordWrap("example: CryptoString -e -string \"Hello World\" -secret \"my Secret\"", 8);
            WordWrap("         CryptoString -d -string ZN42gKOAon7ThV0W... -secret \"my Secret\"", 8);
            WordWrap("         CryptoString -secret \"my Secret\" -d -string ZN42gKOAon7ThV0W...", 8);


            Console.WriteLine();
            Console.ForegroundColor = originalForeGroundColor;

            // Exits with code 0 whether help was asked for or the input was invalid, so no caller
            // of ShowHelp continues past this call.
            Environment.Exit(0);

        }

        /// <summary>
        /// Expands tabs to tabSize spaces, splits the text on Environment.NewLine, then breaks each
        /// line at the last space that fits within the console window width.
        /// </summary>
        static void WordWrap(string paragraph, int tabSize = 8)
        {
            string[] lines = paragraph
                .Replace("\t", new String(' ', tabSize))
                .Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            for (int i = 0; i < lines.Length; i++)
            {
                string process = lines[i];
                List<String> wrapped = new List<string>();

                // With a width of 80 and a 100-character line whose last space at or before index
                // 79 is at index 75, the first 75 characters are printed and 76 are removed,
                // dropping the space; the remaining 24 fit and are printed after the loop.
                while (process.Length > Console.WindowWidth)
                {
                    int wrapAt = process.LastIndexOf(' ', Math.Min(Console.WindowWidth - 1, process.Length));
                    // A result of -1 means there is no space, and 0 would give an empty piece, so
                    // the remainder is printed unbroken and may run past the window edge.
                    if (wrapAt <= 0) break;

                    wrapped.Add(process.Substring(0, wrapAt));
                    process = process.Remove(0, wrapAt + 1);
                }

                foreach (string wrap in wrapped)
                {
                    Console.WriteLine(wrap);
                }

                Console.WriteLine(process);
            }
        }
    }
}
