// Stand-in for the document scanner, a device that is not here (its driver code is not served
// either). Scan gives the device's answer when none is connected: InvalidOperationException
// "Nie znaleziono skanera".
using System;

namespace Ellenia.Core.Gui.Scanner
{
	public class Scanner
	{
		/// <summary>
		/// The scanned page as image bytes, at the given resolution (dpi) and quality.
		/// </summary>
		public byte[] Scan(int dpi, int quality)
		{
			throw new InvalidOperationException("Nie znaleziono skanera");
		}
	}
}
