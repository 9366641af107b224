// Stand-in for NGUI's Localization (Tasharen Entertainment): reads Resources/Localization once, a CSV whose
// first row is KEY,English[,OtherLanguages...]; a missing key (or language) returns the key.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private static string _language = "English";
    private static string[] _languages;
    private static Dictionary<string, string[]> _rows;

    public static string language
    {
        get { return _language; }
        // The setter here only stores the name, while NGUI's setter also loads that language and
        // tells listeners to relocalize.
        set { _language = value; }
    }

    public static string Get(string key)
    {
        if (_rows == null)
        {
            Load();
        }
        int column = Array.IndexOf(_languages, _language);
        string[] row;
        if (column > 0 && _rows.TryGetValue(key, out row) && column < row.Length)
        {
            return row[column];
        }
        return key;
    }

    private static void Load()
    {
        _rows = new Dictionary<string, string[]>();
        _languages = new string[0];
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null)
        {
            return;
        }
        List<string[]> lines = ParseCsv(asset.text);
        _languages = lines[0];
        for (int i = 1; i < lines.Count; i++)
        {
            _rows[lines[i][0]] = lines[i];
        }
    }

    // Fields may be double-quoted (then they may hold commas and line breaks; "" is a quote). Blank lines are skipped.
    private static List<string[]> ParseCsv(string text)
    {
        var lines = new List<string[]>();
        var fields = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        void EndLine()
        {
            fields.Add(field.ToString());
            field.Clear();
            if (fields.Count > 1 || fields[0].Length > 0)
            {
                lines.Add(fields.ToArray());
            }
            fields.Clear();
        }
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '\r')
            {
                continue;
            }
            if (quoted)
            {
                if (c != '"')
                {
                    field.Append(c);
                }
                else if (i + 1 < text.Length && text[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else
                {
                    quoted = false;
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Clear();
            }
            else if (c == '\n')
            {
                EndLine();
            }
            else
            {
                field.Append(c);
            }
        }
        EndLine();
        return lines;
    }
}
