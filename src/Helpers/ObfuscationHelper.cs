using System.Text;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Masks the texts of list items, e.g. for screenshots. Letters and digits are replaced by
    /// others, the same text always giving the same mask; separators, dots and case stay.
    /// </summary>
    public static class ObfuscationHelper
    {
        public static bool ObfuscationEnabled { get; set; }

        public static string Obfuscate(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var result = new StringBuilder(text.Length);
            for (var index = 0; index < text.Length; index++)
            {
                var character = text[index];
                var shift = (character * 7 + index * 3) % 26;
                if (char.IsUpper(character))
                {
                    result.Append((char)('A' + shift));
                }
                else if (char.IsLetter(character))
                {
                    result.Append((char)('a' + shift));
                }
                else if (char.IsDigit(character))
                {
                    result.Append((char)('0' + shift % 10));
                }
                else
                {
                    result.Append(character);
                }
            }

            return result.ToString();
        }
    }
}
