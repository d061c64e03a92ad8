/*
 * Calls string.Format on the string as an extension, with its arguments.
 */
namespace Ellenia.Core.Gui.Model.Base
{
	public static class FormatExtensions
	{
		public static string FormatEx(this string format, params object[] args)
		{
			return string.Format(format, args);
		}
	}
}
