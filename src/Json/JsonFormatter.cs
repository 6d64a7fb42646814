using System;
using System.Linq;
using System.Text;

namespace Cyteno.Emaroo.Json
{
	/// <summary>
	/// Simple JSON formatter
	///
	/// http://stackoverflow.com/a/6392523
	/// </summary>
	public static class JsonFormatter
	{
		/// <summary>
		/// Splitting on the platform newline only; lines joined by other line endings stay in one
		/// piece when minifying.
		/// </summary>
		private static readonly string[] _LineSeparator = { Environment.NewLine, };

		public const string IndendationSpaces = "  ";

		/// <summary>
		/// Re-indents JSON with two spaces per level. Only structural characters outside string
		/// literals start new lines; escaped quotes inside strings do not end the literal.
		/// </summary>
		public static string Format(string json)
		{
			// Very simple and rough JSON prettifier.

			if (string.IsNullOrEmpty(json))
				return string.Empty;

			// Ensure the serialized JSON data is not formatted already.
			json = MinifyJson(json);

			int indentation = 0;
			var result = new StringBuilder();

			bool withinQuote = false;
			bool ignoreNext = false;

			// Add tabbing to the serialized JSON.
			for (int i = 0; i < json.Length; i++)
			{
				// Grab the next character.
				char ch = json[i];

				// Check if this is the end of a key/value pair.
				if (ch == '"' && !ignoreNext)
					withinQuote = !withinQuote;

				// Check if the next character is escaped.
				ignoreNext = withinQuote && ch == '\\' && !ignoreNext;

				// Check if this is a special character.
				if (withinQuote)
				{
					result.Append(ch);
				}
				else if (ch.ToString() == "{")
				{
					// 1. Split on code-block-open {

					++indentation;

					result.Append(ch);
					result.Append(Environment.NewLine);

					AppendTabs(result, indentation);
				}
				else if (ch.ToString() == "}")
				{
					// 2. Split on code-block-close }

					--indentation;

					result.Append(Environment.NewLine);

					AppendTabs(result, indentation);
					result.Append(ch);
				}
				else if (ch.ToString() == ",")
				{
					// 3. Split on wrap or array-entry-wrap

					result.Append(ch);
					result.Append(Environment.NewLine);

					AppendTabs(result, indentation);
				}
				else if (ch.ToString() == "[")
				{
					result.Append(ch);

					// An empty array stays on its own line without raising the indentation, so its
					// closing bracket is not dedented either.
					char? nnEmpty = NextNotEmpty(json, i);

					if (nnEmpty != null)
					{
						if (nnEmpty.ToString() != "]")
							++indentation;

						result.Append(Environment.NewLine);
						AppendTabs(result, indentation);
					}
				}
				else if (ch.ToString() == "]")
				{
					// Mirrors the opening bracket: only dedent when the array was not empty,
					// keeping the indentation count balanced.
					char? pnEmpty = PreviousNotEmpty(json, i);

					if (pnEmpty != null && pnEmpty.ToString() != "[")
					{
						--indentation;
						result.Append(Environment.NewLine);
						AppendTabs(result, indentation);
					}
					result.Append(ch);
				}
				else
				{
					result.Append(ch);
				}
			}

			return TweakFormattedJson(result.ToString());
		}

		private static string TweakFormattedJson(string formattedJson)
		{
			return formattedJson.Trim();
		}

		/// <summary>
		/// Removes line breaks, surrounding whitespace and tabs, but not spaces between tokens
		/// inside a line.
		/// </summary>
		private static string MinifyJson(string json)
		{
			string[] lines = json.Split(_LineSeparator, StringSplitOptions.RemoveEmptyEntries);
			var sb = new StringBuilder();
			foreach (string line in lines)
			{
				sb.Append(line.Trim().Replace("\t", string.Empty));
			}

			return sb.ToString();
		}

		static char? PreviousNotEmpty(string s, int i)
		{
			if (string.IsNullOrEmpty(s) || i <= 0)
				return null;

			char? result = null;
			while (i > 0 && result == null)
			{
				result = s[i - 1];
				if (result.ToString() == " ")
					result = null;
				--i;
			}

			return result;
		}

		static char? NextNotEmpty(string s, int i)
		{
			// Returns null when the bracket is the last or second to last character; the loop also
			// never looks at the final character.
			if (string.IsNullOrEmpty(s) || i >= s.Length - 1)
				return null;

			char? result = null;

			++i;

			while (i < s.Length - 1 && result == null)
			{
				result = s[i];
				if (result.ToString() == " ")
					result = null;

				++i;
			}

			return result;
		}

		static void AppendTabs(StringBuilder sb, int pos)
		{
			for (int i = 0; i < pos; ++i)
				sb.Append(IndendationSpaces);
		}
	}
}
