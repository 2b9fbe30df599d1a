/*
 * Runs the built program end to end: each test starts CryptoString.dll in a child dotnet process
 * through Run and inspects its output lines and exit code. The tests check that incomplete options
 * print usage and exit with zero, that two encryptions of the same text differ yet both decrypt
 * back, and that non-Base64 input gives an error line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace syraVo.Util.CryptoString.Tests
{
    public class ProgramTests
    {
        [Theory]
        [InlineData("-string abc -secret xyz")]
        [InlineData("-e -d -string abc -secret xyz")]
        [InlineData("-e -string abc")]
        public void Help_IsShownAndExitsZero_WhenOptionsAreIncomplete(String arguments)
        {
            String[] lines = Run(out int exitCode, arguments.Split(' '));

            Assert.Equal(0, exitCode);
            Assert.Contains(lines, line => line.StartsWith("Usage:"));
        }

        [Fact]
        public void Encrypt_GivesNewCipherTextEachTime_AndDecryptTurnsItBack()
        {
            String first = Run(out _, "-e", "-string", "Hello World", "-secret", "my Secret").Single();
            String second = Run(out _, "-e", "-string", "Hello World", "-secret", "my Secret").Single();

            // The outputs differ because of the random salt and IV, and decryption passes its
            // options in another order, so order must not matter.
            Assert.NotEqual(first, second);
            Assert.Equal("Hello World", Run(out _, "-secret", "my Secret", "-d", "-string", first).Single());
            Assert.Equal("Hello World", Run(out _, "-secret", "my Secret", "-d", "-string", second).Single());
        }

        [Fact]
        public void Decrypt_PrintsError_WhenCipherTextIsNotBase64()
        {
            String[] lines = Run(out _, "-d", "-string", "not*base64", "-secret", "my Secret");

            Assert.Contains(lines, line => line.StartsWith("ERR:"));
        }

        private static String[] Run(out int exitCode, params String[] args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "CryptoString.dll"));
            args.ToList().ForEach(startInfo.ArgumentList.Add);

            using (Process process = Process.Start(startInfo))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot leave
                // the child blocked while the test waits on it.
                String output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            }
        }
    }
}
