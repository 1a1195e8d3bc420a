/*
 * Exercises the binc program by calling its non-public static Main through reflection while
 * capturing console output; conversion tests write input to a temporary file and read back the
 * file Main writes beside it, named with a _new.txt suffix.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace BinReader.Tests
{
    public class ProgramTests
    {
        static string Run(params string[] args)
        {
            // Main is found by assembly-qualified name, and Invoke passes args as its single
            // string[] parameter.
            MethodInfo main = Type.GetType("BinReader.Program, binc").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                // Restoring in finally stops a throwing Main from redirecting later tests' output.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        static string Convert(string content)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, content);
            Run(file);
            string text = File.ReadAllText(file + "_new.txt");
            // Neither file is deleted if reading the output throws.
            File.Delete(file);
            File.Delete(file + "_new.txt");
            return text;
        }

        [Fact]
        public void NoArgumentPrintsUsage()
        {
            Assert.Equal("binc.exe 1.txt" + Environment.NewLine, Run());
        }

        [Fact]
        public void HexLinesBecomeTextLines()
        {
            Assert.Equal("Hello\r\n你好\r\n\r\nWorld\r\n", Convert("48 65 6C 6C 6F\r\n\"e4bda0e5a5bd\"\r\n\r\n{576f726c64}"));
        }

        [Fact]
        public void ByteListBecomesText()
        {
            Assert.Equal("Hi你", Convert("{ 72, 105, x, -28, -67, -96 }"));
        }
    }
}
