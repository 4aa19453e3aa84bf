/*
 * Turns CSV text into rows of SQL literal strings. CsvEnumerat splits the text into lines by
 * whichever line ending it finds, and splits each line into cells with SplitCsvLine, which calls
 * SplitCsvLine3. It yields one list per line: numbers stay bare, any cell containing null or NULL
 * becomes the keyword null, and every other cell is double-quoted. A blank line yields an empty
 * list, which callers can treat as the end of the data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;


public class CSVReader : MonoBehaviour
{
    public static IEnumerator<List<string>> CsvEnumerat(string csvText)
    {
        string[] lines;

        // "\r\n" is checked first so that a CRLF ending gives one line break rather than two; lone
        // "\r" endings are handled next.
        if (csvText.Contains("\r\n"))
        {
            lines = csvText.Split(new char[] { '\n' });
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = lines[i].TrimEnd('\r');
            }
        }
        else if (csvText.Contains("\r"))
        {
            lines = csvText.Split(new char[] { '\r' });
        }
        else
        {
            lines = csvText.Split(new char[] { '\n' });
        }



        for (int i = 0; i < lines.Length; i++)
        {

            string[] row = SplitCsvLine(lines[i]);

            List<string> lineValues = new List<string>();

            
            for (int j = 0; j < row.Length; j++)
            {
                // A blank line splits into a single empty cell, so the loop stops at once and the
                // yielded row stays empty.
                if (row[0].CompareTo(string.Empty) == 0 && row.Length <= 1)
                    break;
                float testIfNumber = 0;
                if (float.TryParse(row[j], out testIfNumber))
                {
                    lineValues.Add(row[j]);

                }
                else if (row[j].Contains("null") || row[j].Contains("NULL"))
                {
                    lineValues.Add("null");

                }
                else
                {
                    // Embedded quotes are doubled. For example, the cell say "hi" becomes "say
                    // ""hi""".
                    lineValues.Add(string.Format("\"{0}\"", row[j].Replace("\"", "\"\"")));
                }
            }

            yield return lineValues;
        }
    }

    public static string[] SplitCsvLine(string line)
    {
        return SplitCsvLine3(line).ToArray();
    }

    /// <summary>
    /// Splits on commas only when an even number of quote characters, double or single, has been
    /// seen. Quote characters stay in the cells, so 'b,c' remains one cell with its quotes.
    /// </summary>
    public static List<string> SplitCsvLine2(string s)
    {
        int curPos = 0, nextPos = 0, innerQuotes = 0;
        List<string> strings = new List<string>();
        for (curPos = 0; curPos < s.Length; curPos++)
        {
            switch (s[curPos])
            {
                case ',': if ((innerQuotes & 1) == 0)
                    {
						strings.Add(s.Substring(nextPos, curPos - nextPos));
                        nextPos = curPos + 1;
                    }
                    break;
                case '"':
                case '\'': innerQuotes++;
                    break;

                default: break;
            }
        }
		strings.Add(s.Substring(nextPos));

        

        return strings;
    }

	public static List<string> SplitCsvLine3(string line)
	{

		// A tab or comma splits the line only when an even number of double quotes follows it to
		// the line end, which means it sits outside quotes. Each cell then has doubled quotes
		// undoubled and one outer quote pair stripped. For example, a,"b,c",1 gives a, b,c and 1.
		return (from string s in Regex.Split(line, @"[\t,](?=(?:[^\""]|\""[^\""]*\"")*$)")
		        select Regex.Replace(s.Replace("\"\"", "\""), "^\"|\"$", string.Empty)).ToList();
	}

    /// <summary>
    /// Concatenates one "line number N" block per row, with each value followed by a comma and a
    /// space.
    /// </summary>
    public static void DebugOutputList(List<List<string>> list)
    {
        string text = string.Empty;

        for (int rows = 0; rows < list.Count; rows++)
        {

            text += "line number " + rows + ":\n{";
            foreach (string msg in list[rows])
            {
                text += string.Format("{0}, ", msg);
            }

            text += "}\n";
        }
    }

}
