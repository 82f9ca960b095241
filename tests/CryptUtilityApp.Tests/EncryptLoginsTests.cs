/*
 * Runs the built CryptUtilityApp as a separate dotnet process in a fresh temporary folder, then
 * decrypts each line of its Files/output.txt here and compares the result with the lines of
 * Files/input.txt. Decrypt rebuilds the AES key from the salt at the front of each line and from
 * Key, so Key has to match the program's passphrase for the round trip to give the logins back.
 */
namespace CryptUtilityApp.Tests
{
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Text;
    using Xunit;

    // Job C1: encrypt a list of logins.
    public class EncryptLoginsTests
    {
        private const string Key = "YOUR_ENCRYPTION_KEY";

        // Runs the real program in a folder; its input is redirected, so the closing
        // Console.ReadKey() throws after the files are written instead of waiting.
        private static string RunProgram(string folder)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "CryptUtilityApp.dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using var process = Process.Start(start);
            // Reading standard output to the end before WaitForExit keeps the child process from
            // blocking on a full output pipe.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        private static string Decrypt(string line)
        {
            // Each line holds the salt in bytes 0-15, the IV in bytes 16-31 and the ciphertext
            // after them; "alice" pads to one 16-byte block, so its line decodes to 48 bytes,
            // which is 64 Base64 characters.
            byte[] data = Convert.FromBase64String(line);
            using Aes aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(Key, data[..16], 10000, HashAlgorithmName.SHA1, 32);
            aes.IV = data[16..32];
            return Encoding.UTF8.GetString(aes.DecryptCbc(data[32..], aes.IV));
        }

        [Fact]
        public void C1_EncryptsEachLoginLineToOutputFile()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Files"));
            // The empty login checks that a blank line still gets its own encrypted line, one full
            // padding block, so the two files stay line for line.
            string[] logins = { "alice", "", "bob@example.org" };
            File.WriteAllLines(Path.Combine(folder, "Files", "input.txt"), logins);

            string console = RunProgram(folder);

            string[] encrypted = File.ReadAllLines(Path.Combine(folder, "Files", "output.txt"));
            Assert.Equal(logins, encrypted.Select(Decrypt));
            Assert.Contains("alice - " + encrypted[0], console);
        }

        [Fact]
        public void C1_WithoutInputFileWritesNothing()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Files"));

            RunProgram(folder);

            Assert.False(File.Exists(Path.Combine(folder, "Files", "output.txt")));
        }
    }
}
