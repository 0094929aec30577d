/*
 * Stores pairs of an integer line index and a float time as text lines of the form "l <int> t
 * <float>" in a folder under Unity's persistent data path, and parses that format back. Writing
 * creates the folder if needed and overwrites the file. Reading works from a file or from a string
 * split on newlines, and appends to the caller's two lists without clearing them, so the lists
 * stay paired only while each text line holds one 'l' and one 't' entry.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class FileHandler
{
    /// <summary>
    /// Starts and ends with a slash, so a bare file name can be appended right after it.
    /// </summary>
    static string directory = "/CYTEBEX_MUSIC/";
    public static string GetPath()
    {
        return Application.persistentDataPath + directory;
    }

    /// <summary>
    /// Method that create file if it not exist and write data in if it exist
    /// </summary>
    /// <param name="path"></param>
    public static void WriteDataToFile(string path, List<int> lineList, List<float> timeList)
    {

        string fullPath = Application.persistentDataPath + directory;
        //create file if not exist
        if (!Directory.Exists(fullPath))
        {
            Directory.CreateDirectory(fullPath);
        }

        List<string> listToWrite = new List<string>();
        // Bounded by lineList.Count, so timeList needs at least as many entries or indexing
        // throws, and extra times are ignored; lists [2] and [1.5] give the line "l 2 t 1.5".
        for (int i = 0; i < lineList.Count; i++)
            listToWrite.Add(string.Format("l {0} t {1}", lineList[i], timeList[i]));

        //Write data
        File.WriteAllLines(fullPath + path, listToWrite.ToArray());
        // DateTime.Today is the current date at midnight, so the stored write time carries no time
        // of day.
        File.SetLastWriteTime(fullPath + path, System.DateTime.Today);
    }
   
    /// <summary>
    /// Method that read data from file and save it to list
    /// </summary>
    public static bool CoppyDataToList(string path, List<int> linesList, List<float> timeList)
    {
       
    
    string fullPath = Application.persistentDataPath + directory;
        // A missing file logs a warning, returns false and leaves both lists untouched.
        if (!File.Exists(fullPath + path))
        {
            Debug.LogWarning(string.Format("File {0} don't exist", path));
            return false;
        }

        string[] structuredData = File.ReadAllLines(fullPath + path);
        foreach(var str in structuredData)
        {
            // Every character is scanned for both markers, so a line with one 'l' and one 't' adds
            // exactly one int and one float.
            for(int i = 0; i < str.Length; i++)
            {
                if(str[i] == 'l')
                {
                    string lineIndexStr = string.Empty;
                    // Collects the characters after 'l' up to the next 't', dropping spaces: " 2 "
                    // becomes "2".
                    for (int zz = i+1; zz < str.Length; zz++)
                    {
                        if (str[zz] == 't')
                            break;
                        else
                            if (str[zz] != ' ')
                            lineIndexStr += str[zz];
                    }
                    linesList.Add(int.Parse(lineIndexStr));
                }

                if (str[i] == 't')
                {
                    string time = string.Empty;
                    // Takes the rest of the line after 't', spaces dropped, so " 1.5" parses to
                    // 1.5.
                    for (int zz = i+1; zz < str.Length; zz++)
                    {
                        if (str[zz] != ' ')
                            time += str[zz];
                    }
                    timeList.Add(float.Parse(time));
                }
            }
        }

        return true;
    }
    /// <summary>
    /// Method that coppy data from string to lists
    /// </summary>
    public static void CoppyDataFromStringToList(string dataStr, List<int> linesList, List<float> timeList)
    {
        // Splits on '\n' by hand; an empty line adds nothing, because the character scan below
        // does not run on an empty string.
        List<string> structuredData = new List<string>();
        string tempStr = string.Empty;
        for(int i = 0; i < dataStr.Length; i++)
        {
            if (dataStr[i] != '\n')
                tempStr += dataStr[i];
            else
            {
                structuredData.Add(tempStr);
                tempStr = string.Empty;
            }
        }
        // Keeps a last line that has no trailing newline.
        if (tempStr.Length > 0)
            structuredData.Add(tempStr);
        foreach (var str in structuredData)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == 'l')
                {
                    string lineIndexStr = string.Empty;
                    for (int zz = i + 1; zz < str.Length; zz++)
                    {
                        if (str[zz] == 't')
                            break;
                        else
                            if (str[zz] != ' ')
                            lineIndexStr += str[zz];
                    }
                    linesList.Add(int.Parse(lineIndexStr));
                }

                if (str[i] == 't')
                {
                    string time = string.Empty;
                    for (int zz = i + 1; zz < str.Length; zz++)
                    {
                        if (str[zz] != ' ')
                            time += str[zz];
                    }
                    timeList.Add(float.Parse(time));
                }
            }
        }
    }
}
