/*
 * Finds a CSV file in the working directory and loads its rows as cards, sorted into black and
 * white lists. It then asks three yes/no questions on the console and writes a JSON pack with the
 * same base name beside the CSV. The constructor runs everything in a fixed order. ReadCards fills
 * the lists, AskQuestions sets the flags, and CreateFile reads both, so it must come last.
 */
using System.IO;
using System.Collections.Generic;
using System;
using System.Linq;
namespace CardConverter
{
    class CardInit
    {
        /// <summary>
        /// Holds every parsed row, including rows whose colour is neither black nor white; those
        /// are counted but never written.
        /// </summary>
        private List<Card> m_Cards;
        private List<Card> m_WhiteCards = new List<Card>();
        private List<Card> m_BlackCards = new List<Card>();

        private string path = Environment.CurrentDirectory;
        private string filename;
        private string FileNameAndPathJSON;
        private string fileNameAndPathCSV;

        private bool isEdited;
        private bool isNsfw;
        private bool isPublic;

        private string input;
        public CardInit()
        {
            string[] files = Directory.GetFiles(path, "*.csv");

            // When several CSV files exist, the name of the last one in the returned array is
            // used.
            foreach (string file in files)
            {
                filename = Path.GetFileNameWithoutExtension(file);
            }

            // With no CSV file the constructor returns early, before any paths are built or
            // anything is read.
            if (files.Length == 0)
            {
                Console.WriteLine("No csv file found! please add a csv file to the directory!");
                Console.WriteLine("Press Any Key to close program...");
                Console.ReadKey();
                return;
            }

            FileNameAndPathJSON = Path.Combine(path, filename + ".json");
            fileNameAndPathCSV = Path.Combine(path, filename + ".csv");

            ReadCards();

            AskQuestions();

            CreateFile();

            Console.WriteLine("File Creaton Complete!");
            Console.WriteLine("Press Any Key to close program...");
            Console.ReadKey();
        }

        private void AskQuestions()
        {
            // input starts as null, so the first loop runs; it repeats until the lower-cased
            // answer is exactly y or n.
            while (input != "y" && input != "n")
            {
                Console.WriteLine("is this pack edited? [Y/N]");
                input = Console.ReadLine().ToLower();
            }
            if (input == "y") { isEdited = true; }

            // Resetting input is needed, or the next loop would find y or n already set and skip
            // its question.
            input = "";

            while (input != "y" && input != "n")
            {
                Console.WriteLine("is this pack nswf? [Y/N]");
                input = Console.ReadLine().ToLower();
            }
            if (input == "y") { isNsfw = true; }

            input = "";

            while (input != "y" && input != "n")
            {
                Console.WriteLine("is this pack public? [Y/N]");
                input = Console.ReadLine().ToLower();
            }
            if (input == "y") { isPublic = true; }

            input = "";

            Console.WriteLine("Constructing JSON file...");
        }

        private void CreateFile()
        {
            // The JSON is written by hand line by line, so card text must already be escaped by
            // Card.
            if (File.Exists(FileNameAndPathJSON)) { File.Delete(FileNameAndPathJSON); }


            FileStream fs = new FileStream(FileNameAndPathJSON, FileMode.Create);


            StreamWriter m_StreamWriter = new StreamWriter(fs);
            m_StreamWriter.BaseStream.Seek(0, SeekOrigin.End);

            m_StreamWriter.WriteLine("{");
            m_StreamWriter.WriteLine("  \"ownerId\": null,");
            m_StreamWriter.WriteLine("  \"packId\": null,");
            m_StreamWriter.WriteLine("  \"packName\": \"\",");
            m_StreamWriter.WriteLine("  \"whiteCards\": [");

            for (int i = 0; i < m_WhiteCards.Count(); i++)
            {
                string cardtextline = "    \"" + m_WhiteCards[i].CardText + "\"";
                // Commas go after every entry but the last so the array stays valid; with three
                // cards, only indices 0 and 1 get one.
                if(i != m_WhiteCards.Count() - 1){cardtextline += ",";}
                m_StreamWriter.WriteLine(cardtextline);
            }

            m_StreamWriter.WriteLine("  ],");
            m_StreamWriter.WriteLine("  \"blackCards\": [");

            for (int i = 0; i < m_BlackCards.Count(); i++)
            {
                string cardtextline = "    \"" + m_BlackCards[i].CardText + "\"";
                if(i != m_BlackCards.Count() - 1){cardtextline += ",";}
                m_StreamWriter.WriteLine(cardtextline);
            }

            m_StreamWriter.WriteLine("  ],");
            // bool.ToString gives True or False, so it is lower-cased to the JSON literals true
            // and false.
            m_StreamWriter.WriteLine("  \"isEdited\": " + isEdited.ToString().ToLower() + ",");
            m_StreamWriter.WriteLine("  \"isNsfw\": " + isNsfw.ToString().ToLower() + ",");
            m_StreamWriter.WriteLine("  \"isPublic\": " + isPublic.ToString().ToLower() + ",");
            m_StreamWriter.WriteLine("  \"categories\": []");
            m_StreamWriter.WriteLine("}");

            // Flushing before closing makes sure buffered text reaches the file.
            m_StreamWriter.Flush();
            m_StreamWriter.Close();
            fs.Close();
        }

        private void ReadCards()
        {
            // Skip(1) drops the header row and blank lines are passed over; a line without a comma
            // makes Card throw on index 1.
            m_Cards = File.ReadAllLines(fileNameAndPathCSV).Skip(1).Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => new Card(v)).ToList();
            Console.WriteLine("Total Cards: " + m_Cards.Count().ToString());
            foreach(Card card in m_Cards)
            {
                // Colour matching is exact and case-sensitive, so a row marked Black or anything
                // else goes into neither list.
                if(card.CardColor == "black") { m_BlackCards.Add(card); }
                if(card.CardColor == "white") { m_WhiteCards.Add(card); }
            }

            Console.WriteLine("Black Cards: " + m_BlackCards.Count().ToString());
            Console.WriteLine("White Cards: " + m_WhiteCards.Count().ToString());
        }
    }
}
