/*
 * Test helpers: GenerateJson writes any object as indented JSON to a file, and TestHashCode logs
 * the persistent hash of fixed strings, including ones differing only in the last letter or in
 * first-letter case, in hex and decimal.
 */
using System.IO;
using Newtonsoft.Json;

namespace MeltaLinServer.GameLogic.Settings
{
    public class TestJsonGenerate
    {
        private static void GenerateJson(object serializeObject, string fileName)
        {
            // StreamWriter creates the file or overwrites an existing one; Close flushes the text
            // to disk.
            StreamWriter file = new StreamWriter(fileName);
            string result = JsonConvert.SerializeObject(serializeObject, Formatting.Indented);

            file.Write(result);
            file.Close();
        }

        public static void TestHashCode()
        {
            DisplayHashCode(string.Empty);
            DisplayHashCode("a");
            DisplayHashCode("ab");
            DisplayHashCode("abc");
            DisplayHashCode("abd");
            DisplayHashCode("abe");
            DisplayHashCode("abcdef");
            DisplayHashCode("abcdeg");
            DisplayHashCode("abcdeh");
            DisplayHashCode("abcdei");
            DisplayHashCode("Abcdeg");
            DisplayHashCode("Abcdeh");
            DisplayHashCode("Abcdei");
        }

        private static void DisplayHashCode(string Operand)
        {
            int hashCode = Logos.Utility.HashCodeUtility.GetPersistentHashCode(Operand);
            // X8 prints the same value as eight hex digits, e.g. 255 as 0x000000FF and -1 as
            // 0xFFFFFFFF, then {1} repeats it in decimal.
            Logger.LogFormat("The hash code for \"{0}\" is: 0x{1:X8}, {1}", Operand, hashCode);
        }

    }
}
