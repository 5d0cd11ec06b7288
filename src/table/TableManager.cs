/*
 * Loads three tab-separated text tables from Resources into static dictionaries keyed by integer
 * ID, with lookups that return null for unknown IDs. TableManager.Init loads all three once per
 * process. Each loader splits the asset into lines on newlines and each line on tabs, skips lines
 * with too few columns, and parses the first column as the ID. Any parse error or duplicate ID
 * ends the rest of that table through the catch, and rows already added stay in it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace table
{
    public class TableManager
    {
        /// <summary>
        /// The flag is set before loading, so a later Init does not retry a table that failed to
        /// load.
        /// </summary>
        static bool binit = false;

        public static void Init()
        {
            if (binit == true)
            {
                return;
            }

            binit = true;

            StringMsg.Load();
            StarData.Load();
            TrophyMsg.Load();
        }
    }

    public class StringMsg
    {
        /// <summary>
        /// Calling Load twice throws on the first duplicate ID, and the catch then stops that
        /// second load.
        /// </summary>
        public static Dictionary<int, string> table = new Dictionary<int, string>();

        public static void Load()
        {
            Load("Table/stringmsg");
        }

        public static void Load(string path)
        {
            // Resources.Load returns null when no asset is at the path; reading text.text then
            // throws inside the try, and the catch logs it.
            TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
            Load(asset);
        }

        public static void Load(TextAsset text)
        {
            float usingTime = 0f;
            try
            {
                // Lines split only on '\n', so Windows line endings leave a trailing '\r' on the
                // last column of each line.
                string[] lines = text.text.Split('\n');
                foreach (string line in lines)
                {
                    string[] column = line.Split('\t');
                    // A line "12\tHello\tnote" gives ID 12 and text Hello; an empty trailing line
                    // has one column and is skipped.
                    if (column.Length < 2)//길이 3이 맞다. id, value, memo인데,  memo를 세이브하지 않음 그래서 3-1
                    {
                        continue;
                    }

                    int Col = 0;

                    int ID      = int.Parse(column[Col++]);
                    string mes     = column[Col++];

                    table.Add(ID, mes);
                }
            }
            catch (Exception e)
            {
                Debug.Log("Cannon define Load erro : " + e.Message + ", " + usingTime.ToString());
            }
        }

        /// <summary>
        /// Unknown IDs give null rather than an exception, so callers must check the result.
        /// </summary>
        public static string GetMsg(int ID)
        {
            if (table.ContainsKey(ID) == true)
            {
                return table[ID];
            }

            return null;
        }

        public static string GetMsgReplace(int ID)
        {
            // Each backslash in the stored text becomes a newline, so an entry "Line one\Line two"
            // shows on two lines.
            return GetMsgReplace(ID, '\\', '\n');
        }
        public static string GetMsgReplace(int ID, char oldChar, char newChar)
        {
            if (table.ContainsKey(ID) == true)
            {
                return table[ID].Replace(oldChar, newChar);
            }

            return null;
        }
    }
    /// <summary>
    /// Holds rows of four integers keyed by their first column.
    /// </summary>
    public class StarData
    {
        public class Data
        {
            public int ID;
            public int star;
            public int bronze;
            public int silver;
        }

        public static Dictionary<int, Data> table = new Dictionary<int, Data>();

        public static void Load()
        {
            Load("Table/stagestar");
        }

        public static void Load(string path)
        {
            TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
            Load(asset);
        }

        public static void Load(TextAsset text)
        {
            float usingTime = 0f;
            try
            {
                string[] lines = text.text.Split('\n');
                foreach (string line in lines)
                {
                    string[] column = line.Split('\t');
                    // Extra columns are ignored, so "3\t2\t100\t200" gives ID 3, star 2, bronze
                    // 100, silver 200.
                    if (column.Length < 4)
                    {
                        continue;
                    }

                    int Col = 0;

                    Data d = new Data();

                    d.ID     = int.Parse(column[Col++]);
                    d.star   = int.Parse(column[Col++]);
                    d.bronze = int.Parse(column[Col++]);
                    d.silver = int.Parse(column[Col++]);

                    table.Add(d.ID, d);
                }
            }
            catch (Exception e)
            {
                Debug.Log("Cannon define Load erro : " + e.Message + ", " + usingTime.ToString());
            }
        }

        public static Data GetData(int ID)
        {
            if (table.ContainsKey(ID) == true)
            {
                return table[ID];
            }

            return null;
        }

        /// <summary>
        /// Returns the dictionary's own enumerator; adding to table while enumerating makes
        /// MoveNext throw.
        /// </summary>
        public static Dictionary<int, Data>.Enumerator GetEnumerator()
        {
            return table.GetEnumerator();
        }
        
    }

    /// <summary>
    /// Holds a title and text per trophy ID, loaded and looked up by the same rules as StarData.
    /// </summary>
    public class TrophyMsg
    {
        public class Data
        {
            public int ID;
            public string title;
            public string text;
        }

        public static Dictionary<int, Data> table = new Dictionary<int, Data>();

        public static void Load()
        {
            Load("Table/trophymsg");
        }

        public static void Load(string path)
        {
            TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
            Load(asset);
        }

        public static void Load(TextAsset text)
        {
            float usingTime = 0f;
            try
            {
                string[] lines = text.text.Split('\n');
                foreach (string line in lines)
                {
                    string[] column = line.Split('\t');
                    // A line with an ID and a title but no text is skipped; columns past the third
                    // are ignored.
                    if (column.Length < 3)
                    {
                        continue;
                    }

                    int Col = 0;

                    Data d = new Data();

                    d.ID    = int.Parse(column[Col++]);
                    d.title = column[Col++];
                    d.text  = column[Col++];

                    table.Add(d.ID, d);
                }
            }
            catch (Exception e)
            {
                Debug.Log("Cannon define Load erro : " + e.Message + ", " + usingTime.ToString());
            }
        }

        /// <summary>
        /// An ID with no loaded row gives null.
        /// </summary>
        public static Data GetData(int ID)
        {
            if (table.ContainsKey(ID) == true)
            {
                return table[ID];
            }

            return null;
        }

        public static Dictionary<int, Data>.Enumerator GetEnumerator()
        {
            return table.GetEnumerator();
        }

    }

}
