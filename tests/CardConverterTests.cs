/*
 * Tests a console card converter end to end by running its built DLL with dotnet in a fresh temp
 * folder, typing answers on standard input and checking the printed counts and the pack.json it
 * writes; the Card line parser is also tested directly. Each end-to-end test makes its own folder,
 * runs the program there, then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace CardConverter
{
    public class CardConverterTests
    {
        private static string RunProgram(string folder, string input)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "CardConverter.dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using Process process = Process.Start(startInfo);
            // Standard input is closed before reading so the program sees end of input, and
            // standard error is drained in the background so a full error pipe cannot stall the
            // child while standard output is read to its end.
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ConvertsTheCsvInTheFolderToAJsonPack()
        {
            string folder = NewFolder();
            File.WriteAllLines(Path.Combine(folder, "pack.csv"), new[]
            {
                "color,text",
                "white,First white.",
                "black,First black?",
                "red,Never written.",
                "white,Second white!"
            });

            // The test expects the nsfw prompt to be asked again after "maybe", so "n" answers it
            // and "Y" sets the public flag.
            string output = RunProgram(folder, "y\nmaybe\nn\nY\n");

            // Total counts all four data rows, including the red one, which appears in neither
            // JSON list.
            Assert.Contains("Total Cards: 4", output);
            Assert.Contains("Black Cards: 1", output);
            Assert.Contains("White Cards: 2", output);
            Assert.Equal(2, output.Split("is this pack nswf?").Length - 1);
            JsonElement pack = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "pack.json"))).RootElement;
            Assert.Equal(new[] { "First white.", "Second white!" }, pack.GetProperty("whiteCards").EnumerateArray().Select(c => c.GetString()));
            Assert.Equal(new[] { "First black?" }, pack.GetProperty("blackCards").EnumerateArray().Select(c => c.GetString()));
            Assert.True(pack.GetProperty("isEdited").GetBoolean());
            Assert.False(pack.GetProperty("isNsfw").GetBoolean());
            Assert.True(pack.GetProperty("isPublic").GetBoolean());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FolderWithoutCsvWritesNothing()
        {
            string folder = NewFolder();

            string output = RunProgram(folder, "");

            Assert.Contains("No csv file found!", output);
            Assert.Empty(Directory.GetFiles(folder, "*.json"));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Per the cases, the text after the color is joined field by field until a field ends in .
        /// ? or !, and any later fields are dropped. An empty field ends the text with a period.
        /// &amp;apos; and &amp;quot; are decoded, with quotes kept backslash-escaped.
        /// </summary>
        [Theory]
        [InlineData("white,One, two, three.", "One, two, three.")]
        [InlineData("black,Who?,ignored", "Who?")]
        [InlineData("white,Cut short,,ignored", "Cut short.")]
        [InlineData("white,No end,at all", "No end,at all")]
        [InlineData("white,It&apos;s &quot;it&quot;!", "It's \\\"it\\\"!")]
        public void CardJoinsTextUntilItEnds(string line, string text)
        {
            Card card = new Card(line);

            Assert.Equal(line.Split(',')[0], card.CardColor);
            Assert.Equal(text, card.CardText);
        }
    }
}
