using System.Collections.Generic;
using System.Linq;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The settings the settings module lists, in its groups and order. The ids are those of
	/// CoreSettings and of the shelter's Settings.Identifiers; the dictionaries are the ids the
	/// program's ISettingsHelper opens. Not listed: what the program keeps by itself (the last
	/// user, the last changelog), the settings common to every company that the technical
	/// settings dialog edits (201, 206, 207, 218-220) and those of the devices, which have dialogs
	/// of their own (fiscal printer 30x-31x, barcode reader 403).
	/// </summary>
	public static class ProgramSettings
	{
		private const string General = "Ogólne";
		private const string UserInterface = "Interfejs użytkownika";
		private const string Files = "Pliki i dokumenty";
		private const string Registry = "Rejestr zwierząt";
		private const string Customer = "Kasa/kontrahent";
		private const string Schedule = "Terminarz";
		private const string Barcodes = "Kody kreskowe";
		private const string Dictionaries = "Słowniki";

		public static readonly IList<SettingDefinition> All = new List<SettingDefinition>
			{
				new SettingDefinition(45, General, "Po dodaniu zwierzęcia do schroniska od razu wyświetlaj jego kartę", SettingKind.Flag),
				new SettingDefinition(26, General, "Wymagaj numeru mikroczipa podczas dodawania do schroniska", SettingKind.Flag),
				new SettingDefinition(16, General, "Usuwaj zdjęcia zwierzęcia po jego wydaniu", SettingKind.Flag),
				new SettingDefinition(15, General, "Usuwaj spacery zwierzęcia po jego wydaniu", SettingKind.Flag),

				new SettingDefinition(203, UserInterface, "Schemat kolorów", SettingKind.Choice, "BureauBlue", Choices(
					"BureauBlue", "Niebieski",
					"BureauBlack", "Czarny",
					"BureauWhite", "Biały")),
				new SettingDefinition(208, UserInterface, "Szczegóły wybranej pozycji w rejestrach", SettingKind.Choice, "0", Choices(
					"0", "nie pokazuj",
					"1", "pod listą",
					"2", "z prawej strony listy")),
				new SettingDefinition(215, UserInterface, "Wielkość liter wpisywanych nazw", SettingKind.Choice, "0", Choices(
					"0", "bez zmian",
					"1", "małe litery",
					"2", "wielkie litery")),
				new SettingDefinition(217, UserInterface, "Wyloguj po bezczynności (minuty, 0 - nigdy)", SettingKind.Number),
				new SettingDefinition(202, UserInterface, "Sprawdzaj dostępność aktualizacji programu", SettingKind.Flag),

				new SettingDefinition(204, Files, "Automatyczne drukowanie dokumentów", SettingKind.Flag),
				new SettingDefinition(212, Files, "Program do edycji dokumentów", SettingKind.Text),
				new SettingDefinition(213, Files, "Parametry programu do edycji dokumentów", SettingKind.Text),
				new SettingDefinition(222, Files, "Nagłówki kolumn w eksportowanych plikach", SettingKind.Flag),
				new SettingDefinition(17, Files, "Własne opisy (oddzielone znakiem |)", SettingKind.Text),

				new SettingDefinition(23, Registry, "Prefiks adresu", SettingKind.Text),
				new SettingDefinition(24, Registry, "Ukryj źródło przychodu", SettingKind.Flag),

				new SettingDefinition(31, Customer, "Można dodać drugiego kontrahenta opłacającego karmę", SettingKind.Flag),
				new SettingDefinition(12, Customer, "Ostrzeżenie o przekroczeniu limitu zaległości na karcie zwierzęcia", SettingKind.Choice, "0", Choices(
					"0", "brak ostrzeżenia",
					"1", "tekst na ekranie karty",
					"2", "okno przy każdym otwarciu karty")),

				new SettingDefinition(101, Schedule, "Przypomnienie o terminie szczepienia obowiązkowego", SettingKind.Choice, "0", ScheduleDays()),
				new SettingDefinition(102, Schedule, "Przypomnienie o terminie kontroli poadopcyjnej", SettingKind.Choice, "0", ScheduleDays()),

				new SettingDefinition(401, Barcodes, "Czarne pole z kodem kreskowym pod polem podpisu w podglądzie umów", SettingKind.Flag),
				new SettingDefinition(402, Barcodes, "Nadawaj kod kreskowy przedmiotom", SettingKind.Flag),

				new SettingDefinition(80, Dictionaries, "Gatunki", SettingKind.Dictionary),
				new SettingDefinition(81, Dictionaries, "Rasy", SettingKind.Dictionary),
				new SettingDefinition(82, Dictionaries, "Rozmiary zwierząt", SettingKind.Dictionary),
				new SettingDefinition(83, Dictionaries, "Umaszczenie zwierząt", SettingKind.Dictionary),
				new SettingDefinition(94, Dictionaries, "Kondycja zwierząt", SettingKind.Dictionary),
				new SettingDefinition(84, Dictionaries, "Preferencje adopcji", SettingKind.Dictionary),
				new SettingDefinition(85, Dictionaries, "Regiony", SettingKind.Dictionary),
				new SettingDefinition(86, Dictionaries, "Gminy", SettingKind.Dictionary),
				new SettingDefinition(87, Dictionaries, "Boksy", SettingKind.Dictionary),
				new SettingDefinition(88, Dictionaries, "Szczepionki", SettingKind.Dictionary),
				new SettingDefinition(92, Dictionaries, "Rodzaje przyjęć zwierząt", SettingKind.Dictionary),
				new SettingDefinition(93, Dictionaries, "Rodzaje wydań zwierząt", SettingKind.Dictionary)
			};

		/// <summary>
		/// Pairs of a stored value and its name.
		/// </summary>
		private static IList<KeyValuePair<string, string>> Choices(params string[] pairs)
		{
			return Enumerable.Range(0, pairs.Length / 2)
				.Select(i => new KeyValuePair<string, string>(pairs[2 * i], pairs[2 * i + 1]))
				.ToList();
		}

		/// <summary>
		/// When the schedule reminds of a date (the shelter's ScheduleDays): 1 on the day, 9-15
		/// one to seven days before it, 2-8 one to seven days after it; 0 never.
		/// </summary>
		private static IList<KeyValuePair<string, string>> ScheduleDays()
		{
			var choices = new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>("0", "wyłączone"),
					new KeyValuePair<string, string>("1", "w dniu terminu")
				};
			for (var days = 1; days <= 7; days++)
				choices.Add(new KeyValuePair<string, string>((8 + days).ToString(), DaysText(days) + " przed terminem"));
			for (var days = 1; days <= 7; days++)
				choices.Add(new KeyValuePair<string, string>((1 + days).ToString(), DaysText(days) + " po terminie"));
			return choices;
		}

		private static string DaysText(int days)
		{
			return days == 1 ? "1 dzień" : days + " dni";
		}
	}
}
