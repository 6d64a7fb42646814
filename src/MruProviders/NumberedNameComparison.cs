/*
 * Orders names that share a prefix by the integer that follows it. For example, with prefix
 * "Item", comparing "Item2" with "Item10" gives 2 - 10 = -8, so "Item2" sorts first.
 */
namespace Cyteno.Emaroo.MruProviders
{
	public class NumberedNameComparison
	{
		#region Construction

		public NumberedNameComparison (string prefix)
		{
			_prefix = prefix;
		}

		#endregion

		#region Methods

		public int Compare(string firstName, string secondName)
		{
			string firstIndex = ExtractComparablePart (_prefix, firstName);
			string secondIndex = ExtractComparablePart (_prefix, secondName);
			int firstIntIndex = GetIndex (firstIndex);
			int secondIntIndex = GetIndex (secondIndex);
			return firstIntIndex - secondIntIndex;
		}

		static string ExtractComparablePart(string prefix, string item)
		{
			// A name that lacks the prefix is parsed as a whole.
			if (item.StartsWith (prefix)) {
				return item.Substring(prefix.Length);
			}
			return item;
		}


		static int GetIndex(string number)
		{
			// Text that is not an integer maps to int.MaxValue. This includes the empty rest left
			// by the bare prefix.
			if (!int.TryParse (number, out int result)) {
				result = int.MaxValue;
			}
			return result;
		}

		#endregion

		#region Fields

		readonly string _prefix;

		#endregion
	}
}
