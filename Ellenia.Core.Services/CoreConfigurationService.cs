/*
 * Reads and saves settings, companies, users and schemes. Each method opens its own NHibernate
 * session and runs its body through HandleException with a message for the user. Every write opens
 * a transaction, changes the entities, saves an EventsLog entry with the given company and user
 * symbol, and then commits, so the change and its log entry are stored together. Settings and
 * schemes are read from the global rows (IdCompany 0) together with the company's rows, and a
 * company's setting row takes precedence over the global one. Company lookups go through
 * Companies.All, which orders the companies by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using NHibernate;
using NHibernate.Criterion;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// Settings, company, users and schemes; every change is saved with an EventsLog entry.
	/// </summary>
	public abstract class CoreConfigurationService : BaseManager, ICoreConfigurationService, ICompanyService, IUserService, ISchemeService, ISettingsService
	{
		#region Settings

		public Setting GetSetting(int id, int companyId)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					// Loads both rows of the setting, sorted by IdCompany descending so the
					// company's row comes first. Example: id 203 stored as "1" for company 0 and
					// "0" for company 2 gives "0" for companyId 2 and "1" for companyId 5.
					var rows = session.CreateCriteria<Setting>()
						.Add(Restrictions.Eq("Id", id))
						.Add(Restrictions.In("IdCompany", new[] { 0, companyId }))
						.AddOrder(NHibernate.Criterion.Order.Desc("IdCompany"))
						.List<Setting>();
					// With neither row stored, a blank Setting carrying only the id is returned,
					// so Value is null, BoolValue reads false and IntValue reads 0.
					return rows.FirstOrDefault() ?? new Setting { Id = id };
				}
			}, "Błąd podczas odczytu ustawień programu!");
		}

		public IList<Setting> GetAllSettings(int companyId)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					// Applies the same precedence in memory: rows are grouped by id, the highest
					// IdCompany in each group wins, and the result is sorted by id.
					return session.CreateCriteria<Setting>()
						.Add(Restrictions.In("IdCompany", new[] { 0, companyId }))
						.List<Setting>()
						.GroupBy(x => x.Id)
						.Select(x => x.OrderByDescending(y => y.IdCompany).First())
						.OrderBy(x => x.Id)
						.ToList();
				}
			}, "Błąd podczas odczytu ustawień programu!");
		}

		/// <summary>
		/// Stores the setting for the company, or globally for company 0.
		/// </summary>
		public void UpdateSetting(Setting setting, int companyId, string user)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					// The row is looked up by id and company together, passed as a Setting key
					// object. Only the row of exactly this company is touched, so saving for
					// company 2 leaves the global row unchanged and overrides it from then on.
					var stored = session.Get<Setting>(new Setting { Id = setting.Id, IdCompany = companyId });
					// A missing row is inserted from a new object. An existing row is changed in
					// place and written at commit by the session's change tracking.
					if (stored == null)
						session.Save(new Setting { Id = setting.Id, IdCompany = companyId, Value = setting.Value });
					else
						stored.Value = setting.Value;

					// Gives the caller's object the company it was stored under, so it equals the
					// stored row, since Equals compares Id and IdCompany.
					setting.IdCompany = companyId;
					session.Save(new EventsLog(companyId, user, string.Format("Modyfikacja ustawienia {0}: {1}", setting.Id, setting.Value)));
					transaction.Commit();
				}
			}, "Błąd podczas zapisu ustawień programu!");
		}

		#endregion

		#region Company

		/// <summary>
		/// Passes id 0, which falls back to the company with the lowest id unless some company has
		/// id 0.
		/// </summary>
		public Company GetCompany(bool withUsers)
		{
			return GetCompany(0, withUsers);
		}

		/// <summary>
		/// The company of the id; for an unknown id the main company (the one with the lowest id).
		/// </summary>
		public Company GetCompany(int id, bool withUsers)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					var companies = Companies.All(session);
					// Falls back to the first company by id; null is returned only when there are
					// no companies.
					var company = companies.FirstOrDefault(x => x.Id == id) ?? companies.FirstOrDefault();
					if (company == null)
						return null;

					// All users are loaded by symbol and filtered in memory by Points. Empty
					// points match every company, and ";12;" does not match company 2 because the
					// delimiters are part of the search.
					company.Users = withUsers
						? session.CreateCriteria<User>().AddOrder(NHibernate.Criterion.Order.Asc("Symbol")).List<User>()
							.Where(x => Companies.InPoints(x.Points, company.Id)).ToList()
						: new List<User>();
					return company;
				}
			}, "Błąd podczas odczytu danych firmy!");
		}

		public IList<Company> GetCompanies()
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					return Companies.All(session);
				}
			}, "Błąd podczas odczytu listy oddziałów!");
		}

		public void UpdateCompany(Company company, int companyId, string user)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					// Id 0 marks a new company, which Save inserts and gives an id. Otherwise
					// Update writes the given object's values over the stored row.
					if (company.Id == 0)
						session.Save(company);
					else
						session.Update(company);
					// The log goes under the companyId passed in, which need not be the id of the
					// company being saved.
					session.Save(new EventsLog(companyId, user, "Modyfikacja danych firmy: " + company.Name));
					transaction.Commit();
				}
			}, "Błąd podczas zapisu danych firmy!");
		}

		/// <summary>
		/// True until the shelter's name has been given.
		/// </summary>
		public bool ConfigurationRequired()
		{
			// Goes through the main-company fallback, so this is true when no company exists or
			// the first one has a blank name.
			var company = GetCompany(false);
			return company == null || string.IsNullOrWhiteSpace(company.Name);
		}

		#endregion

		#region Users

		public IList<User> GetUsers(int type)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					// Points is not checked here, so users of every company are returned.
					return session.CreateCriteria<User>()
						.Add(Restrictions.Eq("Type", type))
						.AddOrder(NHibernate.Criterion.Order.Asc("Symbol"))
						.List<User>();
				}
			}, "Błąd podczas odczytu użytkowników!");
		}

		public User GetUser(string symbol)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					// Returns null when no user has the symbol; UniqueResult throws if more than
					// one does.
					return session.CreateCriteria<User>().Add(Restrictions.Eq("Symbol", symbol)).UniqueResult<User>();
				}
			}, "Błąd podczas odczytu użytkownika!");
		}

		public int UpdateUser(User user, bool withPassword, int companyId, string userSymbol)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					// An id of 0 or less, or an id no longer stored, makes the user new.
					var stored = user.Id > 0 ? session.Get<User>(user.Id) : null;
					if (stored == null)
					{
						// A new user saved without withPassword gets a null password.
						if (!withPassword)
							user.Password = null;
						session.Save(user);
					}
					else
					{
						// Keeps the stored password before evicting. Evict is needed because
						// Update of the caller's object with the same id would clash with the
						// instance already held by the session.
						var password = stored.Password;
						session.Evict(stored);
						// Carries the stored password over, so editing the other fields does not
						// change it.
						if (!withPassword)
							user.Password = password;
						session.Update(user);
					}

					session.Save(new EventsLog(companyId, userSymbol, "Modyfikacja danych użytkownika: " + user.Symbol));
					transaction.Commit();
					// For a new user this is the id that Save assigned.
					return user.Id;
				}
			}, "Błąd podczas zapisu danych użytkownika!");
		}

		public void DeleteUser(int id, int companyId, string userSymbol)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					var user = session.Get<User>(id);
					session.Delete(user);
					// The symbol is read from the loaded object, which stays in memory after
					// Delete.
					session.Save(new EventsLog(companyId, userSymbol, "Usunięcie użytkownika: " + user.Symbol));
					transaction.Commit();
				}
			}, "Błąd podczas usuwania użytkownika!");
		}

		public void BlockUser(int id, bool block, int companyId, string userSymbol)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					var user = session.Get<User>(id);
					// The user is a persistent entity, so the change is written at commit without
					// an explicit Update.
					user.IsBlocked = block;
					session.Save(new EventsLog(companyId, userSymbol, (block ? "Zablokowanie użytkownika: " : "Odblokowanie użytkownika: ") + user.Symbol));
					transaction.Commit();
				}
			}, "Błąd podczas zapisu danych użytkownika!");
		}

		#endregion

		#region Schemes

		/// <summary>
		/// Schemes of the type for the company (0: of every company), by name.
		/// </summary>
		protected IList<T> GetSchemes<T>(int idCompany) where T : Scheme
		{
			// T is a mapped subclass of Scheme. idCompany 0 applies no company restriction and
			// returns the schemes of all companies; otherwise it returns the global schemes and
			// the company's.
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					var criteria = session.CreateCriteria<T>();
					if (idCompany != 0)
						criteria.Add(Restrictions.In("IdCompany", new[] { 0, idCompany }));
					return criteria.AddOrder(NHibernate.Criterion.Order.Asc("Name")).List<T>();
				}
			}, "Błąd podczas odczytu schematów!");
		}

		public IList<Scheme> GetSchemes(int type, int companyId)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				{
					// Unlike the generic overload, this always restricts the company, so companyId
					// 0 returns only the global schemes.
					return session.CreateCriteria<Scheme>()
						.Add(Restrictions.Eq("Type", type))
						.Add(Restrictions.In("IdCompany", new[] { 0, companyId }))
						.AddOrder(NHibernate.Criterion.Order.Asc("Name"))
						.List<Scheme>();
				}
			}, "Błąd podczas odczytu schematów!");
		}

		/// <summary>
		/// A default scheme takes the default from the other schemes of its type.
		/// </summary>
		public int UpdateScheme(Scheme scheme, bool duplicate, int companyId, string user)
		{
			return HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					// Resetting the id makes Save insert a copy. The caller's object then carries
					// the copy's new id, and the original row stays as it was.
					if (duplicate)
						scheme.Id = 0;
					if (scheme.Id == 0)
						session.Save(scheme);
					else
						session.Update(scheme);
					// Clears IsDefault on the other schemes of this type among the global ones and
					// those of the scheme's own company. A global default scheme therefore clears
					// only other global ones; example: saving global A as default leaves company
					// 3's default B set.
					if (scheme.IsDefault)
					{
						var others = session.CreateCriteria<Scheme>()
							.Add(Restrictions.Eq("Type", scheme.Type))
							.Add(Restrictions.In("IdCompany", new[] { 0, scheme.IdCompany }))
							.Add(Restrictions.Not(Restrictions.IdEq(scheme.Id)))
							.Add(Restrictions.Eq("IsDefault", true))
							.List<Scheme>();
						// These are persistent entities, so the cleared flags are written at
						// commit.
						foreach (var other in others)
							other.IsDefault = false;
					}

					session.Save(new EventsLog(companyId, user, "Modyfikacja schematu: " + scheme.Name));
					transaction.Commit();
					return scheme.Id;
				}
			}, "Błąd podczas zapisu schematu!");
		}

		public void DeleteScheme(int id, int companyId, string user)
		{
			HandleException(() =>
			{
				using (var session = SessionFactory.OpenSession())
				using (var transaction = session.BeginTransaction())
				{
					// The name for the log is read from the loaded scheme before the transaction
					// commits.
					var scheme = session.Get<Scheme>(id);
					session.Delete(scheme);
					session.Save(new EventsLog(companyId, user, "Usunięcie schematu: " + scheme.Name));
					transaction.Commit();
				}
			}, "Błąd podczas usuwania schematu!");
		}

		#endregion
	}
}
