using System;

namespace Ellenia.Shelter.Gui.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Metoda sprawdza czy tekst posiada 15 pozycji (na razie uznajemy domyślnie że wszystkie to Avid)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsValidChip(this string value)
        {
            // Mask characters are trimmed first, so "____" counts as empty, and a 15-character
            // value passes with any content.
            var d_val = value.GetRealValue();
            return !string.IsNullOrWhiteSpace(d_val) && d_val.Length == 15;
        }

        /// <summary>
        /// Metoda sprawdza czy tekst jest pusty lub posiada 15 pozycji (na razie uznajemy domyślnie że wszystkie to Avid)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsEmptyOrValidChip(this string value)
        {
            var d_val = value.GetRealValue();
            // Null, empty or mask-only input counts as valid. Only a non-empty trimmed value must
            // have exactly 15 characters.
            return string.IsNullOrEmpty(d_val) || d_val.Length == 15;
        }

        /// <summary>
        /// Metoda czyści wartość z początkowych i końcowych znaków maski
        /// </summary>
        public static string GetRealValue(this string value)
        {
            // Only leading and trailing mask characters are removed; null or empty input gives
            // null.
            return !string.IsNullOrEmpty(value) ? value.Trim('_', '-', ' ') : null;
        }
    }
}
