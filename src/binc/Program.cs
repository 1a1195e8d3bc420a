/*
 * Converts a text file of encoded bytes back into UTF-8 text, saved as the input path plus
 * "_new.txt". After quotes, spaces and braces are removed, input without commas is read as hex,
 * one output line per input line, and comma-separated input as decimal byte values.
 */
using System;
using System.IO;
using System.Text;

namespace BinReader
{
    class Program
    {
        static void Main(string[] args)
        {
            // 1.usage
            if (args.Length != 1)
            {
                Console.WriteLine("binc.exe 1.txt");
                return;
            }

            // 2.read
            string filename = args[0];
            // Relative paths are resolved against the working directory, so the output lands
            // beside the input.
            if (!Path.IsPathRooted(filename))
            {
                filename = Path.Combine(Environment.CurrentDirectory, filename);
            }
            string content = File.ReadAllText(filename).Trim();

            // 3.format
            content = content.Replace("\"", "").Replace(" ", "").Replace("{", "").Replace("}", "");
            string[] split = content.Split(',');
            // One element means no comma was present, which selects hex decoding.
            if (split.Length == 1) // 3.1 hex->text
            {
                string[] lines = content.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                string newText = "";
                foreach (string line in lines)
                {
                    // Two hex digits make one byte, and an odd final digit is ignored; "4869"
                    // gives 0x48 and 0x69, decoded as "Hi".
                    byte[] bin = new byte[line.Length / 2];
                    for (int i = 0; i < bin.Length; i++)
                    {
                        bin[i] = (byte)(ToInt(line[i * 2]) * 16 + ToInt(line[i * 2 + 1]));
                    }
                    newText += Encoding.UTF8.GetString(bin, 0, bin.Length) + "\r\n";
                }
                File.WriteAllText(filename + "_new.txt", newText);
            }
            else // 3.2 bytes->text
            {
                byte[] bytes = new byte[split.Length];
                int count = 0;
                foreach (string item in split)
                {
                    int temp = 0;
                    // Unparseable items are skipped and count tracks only stored bytes, so
                    // "72,x,105" decodes as "Hi".
                    if (!int.TryParse(item, out temp))
                        continue;
                    bytes[count++] = (byte)temp;
                }

                string text = Encoding.UTF8.GetString(bytes, 0, count);
                File.WriteAllText(filename + "_new.txt", text);
            }
        }

        /// <summary>
        /// Returns 0 to 15 for a hex digit in either case, otherwise -1.
        /// </summary>
        static int ToInt(char c)
        {
            switch (c)
            {
                case '0': case '1': case '2': case '3': case '4': case '5': case '6': case '7': case '8': case '9': return (c - '0');
                case 'a': case 'b': case 'c': case 'd': case 'e': case 'f': return (c - 'a' + 10);
                case 'A': case 'B': case 'C': case 'D': case 'E': case 'F': return (c - 'A' + 10);
            }
            return -1;
        }
    }
}
