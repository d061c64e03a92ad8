/*
 * Reads, saves and deletes sanitization records through NHibernate. Each call opens its own
 * short-lived session from the inherited session factory, and passes its work to the inherited
 * HandleException along with an error message for that operation. No state is kept between calls,
 * so an entity returned by Get is detached once its session closes, and calls can come in any
 * order.
 */
using System;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Sanitizations;
using NHibernate.Criterion;

namespace Ellenia.Shelter.Services
{
    public class SanitizationService : BaseManager, ISanitizationService, IDataLoaderService
    {
        public Sanitization Get(int id)
        {
            return HandleException(() =>
                                       {
                                           using (var session = SessionFactory.OpenSession())
                                           {
                                               // NHibernate's Get returns null when no row has this
                                               // id, so callers must check for null.
                                               return session.Get<Sanitization>(id);
                                           }
                                       }, "Błąd podczas pobierania danych rejestru dezynfekcji boksów!");
        }

        public int Update(Sanitization item, string user)
        {
            return HandleException(() =>
                                       {
                                           using (var session = SessionFactory.OpenSession())
                                           {
                                               using (var trans = session.BeginTransaction())
                                               {
                                                   // SaveOrUpdate inserts an entity without an
                                                   // identifier and updates one that has an identifier,
                                                   // so this method serves both create and edit; the
                                                   // user argument is not used.
                                                   session.SaveOrUpdate(item);
                                                   trans.Commit();
                                                   // For a new item, Id holds the identifier assigned
                                                   // during the save.
                                                   return item.Id;
                                               }
                                           }
                                       }, "Błąd podczas zapisu danych rejestru dezynfekcji boksów!");
        }

        public void Delete(int id, string user)
        {
            HandleException(() =>
                                {
                                    using (var session = SessionFactory.OpenSession())
                                    {
                                        var item = session.Get<Sanitization>(id);
                                        // A missing record raises an exception instead of letting
                                        // Delete pass silently.
                                        if (item == null)
                                        {
                                            throw new Exception("Nieprawidłowy identyfikator rejestru dezynfekcji");
                                        }

                                        // The transaction starts only after the lookup succeeds,
                                        // so an unknown id never opens one.
                                        using (var trans = session.BeginTransaction())
                                        {
                                            session.Delete(item);
                                            trans.Commit();
                                        }
                                    }

                                }, "Błąd podczas usuwania danych rejestru dezynfekcji boksów!");
        }
    }
}
