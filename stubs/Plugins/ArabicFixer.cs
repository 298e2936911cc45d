// Stand-in for ArabicSupport (the Arabic letter shaping plugin): no served package shapes Arabic, so Fix
// returns the text unchanged. It is reached only with an Arabic language file, which is not shipped.
namespace ArabicSupport
{
	public class ArabicFixer
	{
		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			return str;
		}
	}
}
