/*
 * Counts how many .eml messages in a directory came from each sender address and writes that tally
 * into the same directory. ProcessDirectory first recurses into matching subdirectories. It then
 * reads each .eml file up to its first line whose first word is "from:", cuts the address out
 * around the '@', and counts it in a sorted list local to the call. Each call, recursive ones
 * included, writes its own resultat.csv, so counts from different directories are never merged.
 */
using System.Collections;
using System.IO;
using System;
using System.Text;


namespace SydeTia
{
	class OutlookExpressAddressBookImport
	{
        public static void ProcessDirectory(string targetDirectory)
        {
            string line = "";
            string mail = "";
            string word = "";
            SortedList sortedList = new SortedList();
            int endIndex = 0;
            int startIndex = 0;
            int atIndex = 0;

            // The *.eml pattern filters directory names here, so only subdirectories named that
            // way are visited.
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory, "*.eml");
            foreach (string subdirectory in subdirectoryEntries)
            {
                ProcessDirectory(subdirectory);
            }

            string[] fileEntries = Directory.GetFiles(targetDirectory);
            foreach (string fileName in fileEntries)
            {
                if (fileName.EndsWith(".eml"))
                {
                    endIndex = startIndex = atIndex = 0;
                    mail = "";
                    FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    StreamReader streamReader = new StreamReader(fileStream);
                    bool found = false;
                    while (!found)
                    {
                        line = streamReader.ReadLine();
                        if (line == null)
                        {
                            line = "";
                            break;
                        }
                        line = line.ToLower();
                        bool afterReceived = false;
                        word = "";
                        // At each space, the text before it becomes the word and the line is cut
                        // to start at that space; resetting j keeps the scan going past it. Later
                        // words keep that leading space, so "from:" only matches as the first word
                        // of a line.
                        for (int j = 0; j != line.Length; j++)
                        {
                            if (line[j] == ' ')
                            {
                                word = line.Substring(0, j);
                                line = line.Remove(0, j);
                                if (word.Equals("from:"))
                                {
                                    if (!afterReceived)
                                    {
                                        found = true;
                                        break;
                                    }
                                    afterReceived = false;
                                }
                                else if (word.Equals("received:"))
                                {
                                    afterReceived = true;
                                }
                                j = 0;
                            }
                        }
                    }
                    // On a match, line holds the rest of the From line, starting with the space;
                    // at end of file it is empty.
                    streamReader.Close();
                    fileStream.Close();
                    for (int j = 0; j != line.Length && line[j] != '@'; j++)
                    {
                        atIndex = j;
                    }
                    // atIndex stops one short of the '@' and is moved onto it; with no '@' it
                    // reaches the line length and the address becomes "inconnu".
                    atIndex++;
                    if (atIndex < line.Length)
                    {
                        for (int j = atIndex; j >= 0 && (line[j] != '<' && line[j] != ' '); j--)
                        {
                            startIndex = j;
                        }
                        // An address that ends at the '@' keeps endIndex there.
                        endIndex = atIndex;
                        for (int j = atIndex + 1; j != line.Length && (line[j] != '>' && line[j] != ' '); j++)
                        {
                            endIndex = j;
                        }
                        endIndex++;
                        mail = line.Substring(startIndex, endIndex - startIndex);
                    }
                    else
                    {
                        mail = "inconnu";
                    }
                    if (sortedList.Contains(mail))
                    {
                        // Counts are stored boxed, so they are unboxed, incremented and stored
                        // back.
                        sortedList[mail] = (int)sortedList[mail] + 1;
                    }
                    else
                    {
                        sortedList[mail] = 1;
                    }
                }
            }
            // Replaces any earlier result file; characters that are not ASCII are written as '?'.
            var resultStream = new FileStream(targetDirectory + "//resultat.csv", FileMode.Create, FileAccess.Write);
            var streamWriter = new StreamWriter(resultStream, Encoding.ASCII);
            foreach (DictionaryEntry dictionaryEntry in sortedList)
            {
                // One "address;count" line per sender, in key order.
                streamWriter.Write("{0};{1}\r\n", dictionaryEntry.Key, dictionaryEntry.Value);
            }
            streamWriter.Close();
            resultStream.Close();
        }
    }
}
