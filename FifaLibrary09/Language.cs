/*
 * Keeps the language table in memory as a sorted map from string id to text, loaded from and saved
 * back to the whole FifaTable. Lookups return null for a missing id, and the role, playing style
 * and shoe getters turn that into a default label. Team names use three id prefixes followed by
 * the team id. RemoveAllTeamStrings clears every such key, so a save writes only the names the
 * teams set again.
 */
using System.Collections.Generic;

namespace FifaLibrary09
{
    // The texts of the language table (stringid, text): team, role, playing style and shoe names.
    public class Language
    {
        private SortedDictionary<string, string> m_Strings = new SortedDictionary<string, string>();

        #region Table
        public void Load(FifaTable table)
        {
            m_Strings.Clear();
            foreach (string[] record in table.Records)
            {
                // A repeated string id keeps the text of its last row.
                m_Strings[record[0]] = record[1];
            }
        }

        public void Save(FifaTable table)
        {
            // Rows are rewritten in sorted key order, not in the file's original order.
            table.Records.Clear();
            foreach (KeyValuePair<string, string> pair in m_Strings)
            {
                // A tab in a text would split it into extra columns on the next Load.
                table.Records.Add(new string[] { pair.Key, pair.Value.Replace('\t', ' ') });
            }
        }
        #endregion

        #region Strings
        public string GetString(string stringId)
        {
            string text;
            return m_Strings.TryGetValue(stringId, out text) ? text : null;
        }

        public void SetString(string stringId, string text)
        {
            m_Strings[stringId] = text;
        }

        public void RemoveString(string stringId)
        {
            m_Strings.Remove(stringId);
        }

        // A missing text shows a default.
        public string GetRoleLongString(int roleId)
        {
            // Example: role 7 with no "rolelong_7" text shows "Role 7".
            return GetString("rolelong_" + roleId.ToString()) ?? "Role " + roleId.ToString();
        }

        public string GetPlayingStyleString(int style)
        {
            return GetString("playingstyle_" + style.ToString()) ?? "Style " + style.ToString();
        }

        public string GetShoesString(int shoesId)
        {
            return GetString("shoes_" + shoesId.ToString()) ?? "Shoes " + shoesId.ToString();
        }
        #endregion

        #region Team names
        public static string TeamNameId(int teamId)
        {
            return "teamname_" + teamId.ToString();
        }

        public static string TeamShortNameId(int teamId)
        {
            return "teamshortname_" + teamId.ToString();
        }

        public static string TeamFullNameId(int teamId)
        {
            return "teamfullname_" + teamId.ToString();
        }

        public void RemoveTeamStrings(int teamId)
        {
            RemoveString(TeamNameId(teamId));
            RemoveString(TeamShortNameId(teamId));
            RemoveString(TeamFullNameId(teamId));
        }

        // Drops the names of every team, before the teams write theirs again.
        public void RemoveAllTeamStrings()
        {
            // Keys are collected first because the dictionary can't be changed while it is being
            // enumerated.
            List<string> keys = new List<string>();
            foreach (string key in m_Strings.Keys)
            {
                if (key.StartsWith("teamname_") || key.StartsWith("teamshortname_") || key.StartsWith("teamfullname_"))
                {
                    keys.Add(key);
                }
            }
            foreach (string key in keys)
            {
                m_Strings.Remove(key);
            }
        }
        #endregion
    }
}
