// Stand-in for I2 Localization: English texts of the terms, read from Resources/I2Terms.txt beside the assembly.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static Dictionary<string, string> terms;

        // Lines are `term,text` split at the first comma; `\n` in the text is a line break; blank and # lines are skipped.
        public static string GetTermTranslation(string term)
        {
            if (terms == null)
            {
                terms = new Dictionary<string, string>();
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Terms.txt");
                if (File.Exists(path))
                {
                    foreach (string raw in File.ReadAllLines(path))
                    {
                        string line = raw.TrimEnd('\r');
                        int comma = line.IndexOf(',');
                        if (line.Trim().Length == 0 || line.StartsWith("#") || comma < 0)
                            continue;
                        terms[line.Substring(0, comma)] = line.Substring(comma + 1).Replace("\\n", "\n");
                    }
                }
                else
                    Debug.LogWarning("I2: no terms file at " + path);
            }
            string text;
            return term != null && terms.TryGetValue(term, out text) ? text : term;
        }
    }

    public class Localize : MonoBehaviour
    {
        [SerializeField]
        private string term;

        public string Term
        {
            get { return term; }
            set
            {
                term = value;
                // Only a UILabel on the same GameObject is filled; I2's Localize also drives other
                // text and sprite targets and refreshes them when the language changes.
                UILabel label = GetComponent<UILabel>();
                if (label != null)
                    label.text = LocalizationManager.GetTermTranslation(value);
            }
        }

        void OnEnable()
        {
            if (!string.IsNullOrEmpty(term))
                Term = term;
        }
    }
}
