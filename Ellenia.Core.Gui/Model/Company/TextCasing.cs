/*
 * Converts text to upper or lower case as the settings' CharacterCasing says. The Address overload
 * applies this in place to each of four address fields.
 */
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Customers;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Applies the letter case of the settings (215) to typed names and addresses.
	/// </summary>
	internal static class TextCasing
	{
		public static string Apply(string text, CoreSettings settings)
		{
			// Null text, or no settings, leaves the text unchanged.
			if (text == null || settings == null)
				return text;
			switch (settings.CharacterCasing)
			{
				case CharacterCasing.Upper:
					// ToUpper uses the current culture, so "Kraków" gives "KRAKÓW".
					return text.ToUpper();
				case CharacterCasing.Lower:
					return text.ToLower();
				default:
					return text;
			}
		}

		public static void Apply(Address address, CoreSettings settings)
		{
			// The address object is changed in place, so the caller sees the new values without a
			// return value.
			address.Street = Apply(address.Street, settings);
			address.City = Apply(address.City, settings);
			address.Commune = Apply(address.Commune, settings);
			address.Voivodoship = Apply(address.Voivodoship, settings);
		}
	}
}
