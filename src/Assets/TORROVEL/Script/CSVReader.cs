/*
 * Splits CSV text into fields, allowing quoted fields that contain doubled quotes or line breaks.
 * The action is called once per non-blank line with a running line number.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace TORROVEL
{
	/// <summary>
	/// CSV 텍스트를 한 줄씩 읽어 (줄 번호, 칸들)로 넘긴다. 0번 줄은 머리줄.
	/// </summary>
	public class CSVReader
	{
		public static bool LoadFromText(TextAsset data, Action<int, string[]> lineAction)
		{
			if (data == null)
			{
				return false;
			}

			return LoadFromText(data.text, lineAction);
		}

		public static bool LoadFromText(string data, Action<int, string[]> lineAction)
		{
			if (data == null || lineAction == null)
			{
				return false;
			}

			int line = 0;
			List<string> items = new List<string>();
			StringBuilder item = new StringBuilder();
			bool quoted = false;
			bool lineHasText = false;

			for (int i = 0; i < data.Length; ++i)
			{
				char c = data[i];
				if (quoted)
				{
					if (c == '"')
					{
						// A doubled quote inside quotes yields one quote character, so the field
						// "b""c" reads as b"c.
						if (i + 1 < data.Length && data[i + 1] == '"')
						{
							item.Append('"');
							++i;
						}
						else
						{
							quoted = false;
						}
					}
					else
					{
						item.Append(c);
					}
					continue;
				}

				if (c == '"')
				{
					quoted = true;
					lineHasText = true;
				}
				else if (c == ',')
				{
					items.Add(item.ToString());
					item.Length = 0;
					lineHasText = true;
				}
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && i + 1 < data.Length && data[i + 1] == '\n')
					{
						++i;
					}
					// Blank lines are dropped without using up a line number, while a line holding
					// only a comma still yields two empty fields.
					if (lineHasText || item.Length > 0)
					{
						items.Add(item.ToString());
						lineAction(line++, items.ToArray());
					}
					items.Clear();
					item.Length = 0;
					lineHasText = false;
				}
				else if (c != '\uFEFF' || i != 0)
				{
					item.Append(c);
					lineHasText = true;
				}
			}

			// Text without a final line break still delivers its last line here.
			if (lineHasText || item.Length > 0)
			{
				items.Add(item.ToString());
				lineAction(line++, items.ToArray());
			}

			return true;
		}
	}
}
