using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class CSVReader
{
	/// <summary>
	/// The first row names the columns; each later row becomes a dictionary of the fields it has.
	/// Empty lines are skipped.
	/// </summary>
	public static List<Dictionary<string, object>> Read(TextAsset data)
	{
		var list = new List<Dictionary<string, object>>();
		var lines = data.text.Replace("\r", "").Split('\n');
		var header = Split(lines[0]);
		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0) continue;
			var values = Split(lines[i]);
			var entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Count && j < values.Count; j++)
				entry[header[j]] = values[j];
			list.Add(entry);
		}
		return list;
	}

	/// <summary>
	/// A quoted field keeps its commas, and "" inside it stands for one quote.
	/// </summary>
	static List<string> Split(string line)
	{
		var values = new List<string>();
		var value = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
			{
				value.Append('"');
				i++;
			}
			else if (c == '"') quoted = !quoted;
			else if (c == ',' && !quoted)
			{
				values.Add(value.ToString());
				value.Clear();
			}
			else value.Append(c);
		}
		values.Add(value.ToString());
		return values;
	}
}
