/*
 * Reads each line of Files/input.txt under the working directory, encrypts it with CryptUtility
 * and a fixed key, and writes each result to Files/output.txt in the same order, echoing each pair
 * to the console. If the input file is missing, nothing is read or written and the program only
 * waits for a key press.
 */
namespace CryptUtilityApp
{
    using System;
    using System.IO;
    using DatabrowserAPI.Utility.Crypto;

    internal class Program
    {
        private static readonly string inputFileName = "input.txt";
        private static readonly string outputFileName = "output.txt";

        static void Main()
        {
            string currentDir = Directory.GetCurrentDirectory();

            string inputFileDirectory = Path.Combine(currentDir, "Files");
            string inputFilePath = Path.Combine(inputFileDirectory, inputFileName);
            string outputFilePath = Path.Combine(inputFileDirectory, outputFileName);

            if (File.Exists(inputFilePath))
            {
                string[] allLogins = File.ReadAllLines(inputFilePath);

                // CreateText creates output.txt or overwrites it, so each run replaces earlier
                // results.
                using (StreamWriter outputFile = File.CreateText(outputFilePath))
                {
                    CryptUtility utility = new CryptUtility();

                    // Every input line, empty ones included, goes to Encrypt in file order.
                    foreach (string login in allLogins)
                    {
                        string encryptedLogin = utility.Encrypt(login, "YOUR_ENCRYPTION_KEY", null);
                        outputFile.WriteLine(encryptedLogin);
                        Console.WriteLine(login + " - " + encryptedLogin);
                    }

                    outputFile.Flush();
                    outputFile.Close();

                }
            }

            Console.WriteLine("");
            Console.WriteLine("Press any Key...");
            Console.ReadKey();
        }
    }
}
