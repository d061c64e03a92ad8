/*
 * Creates random walk events for one day so that animals present in the shelter get their walks
 * spread over the calendar week. Start loads the company's active users, the animals present on
 * the date and the walks already recorded from Monday to Sunday of that week. It sorts the animals
 * into groups by how many walks they have this week. It then draws a random share of each group
 * and saves one Walk per chosen animal, pairing a random walker with a random active user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;
using Ellenia.Shelter.Services.Model.Statistics;
using log4net;

namespace Shelter.Walks
{
	/// <summary>
	/// Generator spacerów i wybiegów
	/// </summary>
	class Generator
	{
		/// <summary>
		/// Each Generator builds its own services: the configuration one supplies the company and
		/// users, and the events one queries views and saves walks.
		/// </summary>
		private readonly IConfigurationService _configurationService = new ConfigurationService();
		private readonly IEventsService _eventsService = new EventsService();
		/// <summary>
		/// Static, so every Start call overwrites the logger shared by all instances.
		/// </summary>
		private static ILog _logger;

		public Generator() { }

		/// <summary>
		/// Rozpoczęcie generowania danych
		/// </summary>
		/// <param name="logger">Logger (log4net)</param>
		/// <param name="date">Data</param>
		/// <returns>Liczba wygenerowanych pozycji</returns>
		public int Start(ILog logger, DateTime date)
		{
			_logger = logger;
			var company = _configurationService.GetCompany(true);
			var activeUsers = company.Users.Where(x => x.IsActive && !x.Internal && !x.IsBlocked).ToList();
			var walkers = activeUsers.Where(x => x.Type == 0).ToList();
			// Numbers the weekday 1 for Monday through 7 for Sunday, so From below always lands on
			// the Monday of the date's week.
			var firstDay = (int) (date.DayOfWeek == DayOfWeek.Sunday ? (DayOfWeek) 7 : date.DayOfWeek);
			// Days left in the week, counting the date itself: Monday gives 7, Wednesday 5,
			// Saturday 2 and Sunday 1, so To is always the Sunday.
			var lastDay = date.DayOfWeek == DayOfWeek.Sunday ? 1 : 8 - (int) date.DayOfWeek;
			var weekRange = new { From = date.AddDays(-firstDay + 1), To = date.AddDays(lastDay - 1) };
			var animalsInView = GetAnimalsView(date);
			var animalsWalksView = GetWalks(weekRange.From, weekRange.To);
			// Group-joins each present animal with its walks this week. An animal already walked
			// on the date is marked 2 and filtered out, which leaves a group for 0 walks and a
			// group for 1 walk, with the 0 group first.
			var walks = (from o in animalsInView
			             join i in animalsWalksView on o.Id equals i.IdAnimal into m
			             select new
			                    	{
			                    		AnimalId = o.Id,
			                    		WalksCount = m.Any(x => x.Date == date) ? 2 : m.Count()
			                    	} into a
			             where a.WalksCount < 2
			             group a by a.WalksCount
			             into g
			             orderby g.Key
			             select g).ToList();
			Random rnd = new Random(DateTime.Now.Ticks.GetHashCode());
			var put = 0;
			
			foreach (var w in walks)
			{
				// On Mondays animals that already have one walk get no new one.
				if (w.Key == 1 && lastDay == 7) continue;
				// Spreads each group over the days left. On Wednesday (lastDay 5), 9 unwalked
				// animals give a divisor of 3 and 3 picks, while 9 animals with one walk use 10
				// and get ceil(0.9) = 1 pick. On Saturday, max(1, 0) = 1, so every unwalked animal
				// is picked.
				var numberOfWalks = w.Key == 0 ? Math.Max(1, lastDay - 2) : lastDay > 2 ? 10 : lastDay;
				var toPut = (int) Math.Ceiling(w.Count() / (decimal) numberOfWalks);
				var random = new List<int>();
				// Draws distinct random indices into the group until toPut are chosen or the whole
				// group is taken.
				while (random.Count < Math.Min(toPut, w.Count()))
				{
					int number = rnd.Next(0, w.Count());
					if (!random.Contains(number))
					{
						if (!animalsWalksView.Any(x => x.IdAnimal == w.ElementAt(number).AnimalId && x.Date == date))
						{
							random.Add(number);
						}
					}
				}
				foreach (var r in random)
				{
					// Indexing needs at least one active user of type 0 in walkers. The Walk type
					// is 2 when the second user is also type 0, otherwise 1.
					var user = walkers[rnd.Next(0, walkers.Count)];
					var walkUser = activeUsers[rnd.Next(0, activeUsers.Count)];
					var animal = _eventsService.GetAnimalData(w.ElementAt(r).AnimalId);
					_eventsService.SaveEvent(new Walk
					                         	{
					                         		Type = walkUser.Type == 0 ? 2 : 1,
					                         		IdCompany = company.Id,
					                         		IdUser = user.Id,
					                         		IdUser1 = walkUser.Id,
					                         		Animal = animal,
					                         		Date = date
					                         	}, null, null, null, null);
					put++;
				}
			}
			// Number of Walk events saved for the date.
			return put;
		}

		/// <summary>
		/// Widok zwierząt w schronisku
		/// </summary>
		/// <param name="date">Data</param>
		/// <returns>Lista zwierząt</returns>
		private IList<AnimalInView> GetAnimalsView(DateTime date)
		{
			// Selects animals whose quarantine ended before the date or was never set, that were
			// admitted on or before the date and not released by it, sorted by box.
			var dl = _eventsService.GetDataLoader(typeof(AnimalInView));
			dl.SetFilter(
				Ellenia.Core.Services.Model.Criteria.Expression.And(
					Ellenia.Core.Services.Model.Criteria.Expression.Or(Ellenia.Core.Services.Model.Criteria.Expression.IsNull("Quarantine"),
					                                                 Ellenia.Core.Services.Model.Criteria.Expression.Lt("Quarantine", date)),
					Ellenia.Core.Services.Model.Criteria.Expression.And(Ellenia.Core.Services.Model.Criteria.Expression.Le("InputDate", date),
					                                                  Ellenia.Core.Services.Model.Criteria.Expression.Or(
					                                                  	Ellenia.Core.Services.Model.Criteria.Expression.IsNull("OutputDate"),
					                                                  	Ellenia.Core.Services.Model.Criteria.Expression.Gt("OutputDate", date)))));
			dl.SetSort(Ellenia.Core.Services.Model.Criteria.Order.Asc("IdBox"));
			return dl.GetDataItems<AnimalInView>();
		}

		/// <summary>
		/// Pobiera spacery i wybiegi zwierząt
		/// </summary>
		/// <param name="from">Data od</param>
		/// <param name="to">Data do</param>
		/// <returns>Lista spacerów i wybiegów</returns>
		private IList<WalksView> GetWalks(DateTime from, DateTime to)
		{
			var dl = _eventsService.GetDataLoader(typeof(WalksView));
			// Both ends of the range are inclusive.
			dl.SetFilter(
				Ellenia.Core.Services.Model.Criteria.Expression.And(Ellenia.Core.Services.Model.Criteria.Expression.Ge("Date", from),
				                                                  Ellenia.Core.Services.Model.Criteria.Expression.Le("Date", to)));
			return dl.GetDataItems<WalksView>();
		}

	}
}
