// Stand-in for the maker's licence check, which cannot be had here: the maker alone checks a key
// file and tells which licence it holds. This stand-in always refuses the key, so the program runs
// on the demo licence and every demo rule applies. Compiled into Core.Gui.
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.LicenseServer
{
	public class LicenseServerClient
	{
		/// <summary>
		/// The licence the key file holds; here every key is refused with LicenceException.
		/// </summary>
		public License Verify(byte[] key)
		{
			throw new LicenceException("Klucz licencyjny nie został przyjęty.",
				"Klucz licencyjny sprawdza producent programu, a to sprawdzenie nie jest tu dostępne. Program działa w wersji demonstracyjnej.");
		}
	}
}
