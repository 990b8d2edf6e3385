// Stand-in for the native device plugin (Core.Native): the locale from the current culture.
using System.Globalization;

namespace Core
{
	/// <summary>
	/// Device queries.
	/// </summary>
	public static class Native
	{
		/// <summary>
		/// The current culture as ll_CC, e.g. es_ES.
		/// </summary>
		public static string GetCurrentLocale()
		{
			return CultureInfo.CurrentCulture.Name.Replace('-', '_');
		}
	}
}
