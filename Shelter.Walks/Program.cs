/*
 * Console menu that generates walks for today, yesterday, the current or previous Monday-to-Sunday
 * week, or a typed date, by running Generator once per day and logging the counts. Main configures
 * log4net first because every helper writes through the shared static logger. The menu repeats
 * after each option until 0 is pressed, and any exception ends the program after it is logged.
 */
using System;
using log4net;
using log4net.Config;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model;

namespace Shelter.Walks
{
	/// <summary>
	/// Program generujący spacery i wybiegi
	/// </summary>
	class Program
	{
		private static ILog _logger;

		/// <summary>
		/// Punkt startowy
		/// </summary>
		/// <param name="args">Arguments</param>
		static void Main(string[] args)
		{
			try
			{
				// Konfiguracja log4net i pobranie loggera
				log4net.Config.XmlConfigurator.Configure();
				_logger = LogManager.GetLogger("Walks");
				var today = DateTime.Today;
				var yesterday = today.AddDays(-1);
				// Uses the same week arithmetic as Generator.Start: on a Wednesday firstDay is 3
				// and lastDay is 5, so the week runs from two days before to four days after.
				var firstDay = (int)(today.DayOfWeek == DayOfWeek.Sunday ? (DayOfWeek)7 : today.DayOfWeek);
				var lastDay = today.DayOfWeek == DayOfWeek.Sunday ? 1 : 8 - (int)today.DayOfWeek;
				var weekRange = new { From = today.AddDays(-firstDay + 1), To = today.AddDays(lastDay - 1) };
				// The previous week is the current range shifted back seven days.
				var prevWeekRange = new { From = weekRange.From.AddDays(-7), To = weekRange.To.AddDays(-7) };
				// Informacje na ekranie
				_logger.Info("Generowaie spacerów i wybiegów programu Schronisko.net");
				_logger.Info("");
				_logger.Info("Dostępne opcje:");
				_logger.Info(String.Format("1 - dla bieżącego dnia ({0:yyyy.MM.dd})", today));
				_logger.Info(String.Format("2 - dla poprzedniego dnia ({0:yyyy.MM.dd})", yesterday));
				_logger.Info(String.Format("3 - dla bieżącego tygodnia ({0:yyyy.MM.dd} - {1:yyyy.MM.dd})", weekRange.From, weekRange.To));
				_logger.Info(String.Format("4 - dla poprzedniego tygodnia ({0:yyyy.MM.dd} - {1:yyyy.MM.dd})", prevWeekRange.From, prevWeekRange.To));
				_logger.Info("5 - dla wybranego dnia podanego w formacie rrrr.mm.dd");
				
				// Wybór z opcji
				while (true)
				{
					Console.WriteLine("");
					Console.Write("Wybierz opcje: ");
					// ReadKey takes one keystroke without Enter, so menu options can only be
					// single characters.
					var key = Console.ReadKey();
					Console.WriteLine("");
					Console.WriteLine("");
					switch (key.KeyChar)
					{
						case '0':
							return;
						case '1':
							ForDay(today);
							continue;
						case '2':
							ForDay(yesterday);
							continue;
						case '3':
							ForWeek(weekRange.From, weekRange.To);
							continue;
						case '4':
							ForWeek(prevWeekRange.From, prevWeekRange.To);
							continue;
						case '5':
							ForEnteredDate();
							continue;
						default:
							// The break leaves only the switch, so the menu loop asks again.
							_logger.Info("Opcja niedostępna");
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// Reached for any exception from the menu or from generation, after which Main
				// returns and the program ends.
				_logger.Info("Wystąpił błąd podczas generowania danych");
				_logger.Error(ex);
			}
		}

		/// <summary>
		/// Generuje dane wg wprowadzonej daty
		/// </summary>
		private static void ForEnteredDate()
		{
			Console.Write("Wprowadź datę w formacie rrrr.mm.dd i potwierdź klawiszem ENTER: ");
			var input = Console.ReadLine();
			Console.WriteLine("");
			// Empty input goes back to the menu without a message.
			if (!String.IsNullOrEmpty(input))
			{
				DateTime date;
				// TryParse uses the current culture, so which formats besides yyyy.MM.dd are
				// accepted depends on it.
				if (DateTime.TryParse(input, out date))
				{
					ForDay(date);
				}
				else
				{
					_logger.Info("Nieprawidłowy format daty");
				}
			}
		}

		/// <summary>
		/// Generuje dane wg zadanego dnia
		/// </summary>
		/// <param name="date">Data wybrana</param>
		private static void ForDay(DateTime date)
		{
			_logger.Info("Rozpoczęto generowanie danych...");
			// A new Generator is created for every call.
			var result = new Generator().Start(_logger, date);
			_logger.Info(String.Format("Dla dnia {0:yyyy.MM.dd} wygenerowano {1} pozycji", date, result));
			_logger.Info("Zakończono generowanie danych...");
		}

		/// <summary>
		/// Generuje dane dla zadanego tygodnia
		/// </summary>
		/// <param name="from">Data od</param>
		/// <param name="to">Data do</param>
		private static void ForWeek(DateTime from, DateTime to)
		{
			_logger.Info("Rozpoczęto generowanie danych...");
			var count = 0;
			// Both ends are inclusive, so a full week makes seven Start calls, each querying the
			// data again for its own day.
			while (from <= to)
			{
				var result = new Generator().Start(_logger, from);
				_logger.Info(String.Format("Dla dnia {0:yyyy.MM.dd} wygenerowano {1} pozycji", from, result));
				count += result;
				from = from.AddDays(1);
			}
			_logger.Info(String.Format("Razem wygenerowano: {0} pozycji", count));
			_logger.Info("Zakończono generowanie danych...");
		}
	}
}
