/*
 * Reads, edits and adds company dictionary items through NHibernate, and writes each change as an
 * EventsLog row in the same transaction. GetDictionary returns items ordered by Sequence.
 * UpdateDictionary merges a full edited list against the stored rows, deleting, updating and
 * inserting as needed, and AddDictionaryItem saves one item. Both writers describe the change with
 * a ChangeLog whose text becomes the log message. Company filtering goes through OfCompany, which
 * narrows only types that have an IdCompany property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using NHibernate;
using NHibernate.Criterion;

namespace Ellenia.Shelter.Services
{

    public class DictionaryService : BaseManager
    {
        public IList<T> GetDictionary<T>(int idCompany)
            where T : class, IDictionaryItem
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    return session.CreateCriteria<T>()
                                  .Add(OfCompany<T>(idCompany))
                                  .AddOrder(Order.Asc("Sequence"))
                                  .List<T>();
                }
            }, "Błąd podczas odczytu danych");
        }

        public void UpdateDictionary<T>(int companyId, string user, string title, IList<T> items)
            where T : IDictionaryItem
        {
            // The default merge copies Description and Sequence from the edited item onto the
            // stored one. It reports a change only when either value differed, so untouched rows
            // are neither updated nor logged as edited.
            Func<T, T, bool> mergeItem = (x, y) =>
                                             {
                                                 if (x.Description != y.Description || x.Sequence != y.Sequence)
                                                 {
                                                     x.Description = y.Description;
                                                     x.Sequence = y.Sequence;
                                                     return true;
                                                 }

                                                 return false;
                                             };

            UpdateDictionary<T>(companyId, user, title, items, mergeItem);
        }

        /// <summary>
        /// items is the complete intended list. Stored rows whose Id is missing from it are
        /// deleted. Matching rows go to mergeItem, which must copy changes onto its first argument
        /// and return whether it changed anything.
        /// </summary>
        public void UpdateDictionary<T>(int companyId, string user, string title, IList<T> items, Func<T, T, bool> mergeItem)
            where T : IDictionaryItem
        {
            HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // Reads the company's rows of T, so only its own rows left out of items are
                    // deleted.
                    var dbItems = session.CreateCriteria(typeof(T)).Add(OfCompany<T>(companyId)).List<T>();

                    var changeLog = new ChangeLog(title);

                    using (var transaction = session.BeginTransaction())
                    {
                        foreach (T item in dbItems)
                        {
                            // Id 0 marks unsaved items in items, so a stored row with that Id is
                            // not matched against them.
                            if (item.Id == 0) continue;

                            T newItem = items.FirstOrDefault(x => x.Id == item.Id);

                            if (newItem == null)
                            {
                                changeLog.Deleted.Add(item.Description);
                                session.Delete(item);
                            }
                            else
                            {
                                // mergeItem mutates the stored item, so session.Update persists
                                // the merged values.
                                if (mergeItem(item, newItem))
                                {
                                    changeLog.Edited.Add(item.Description);
                                    session.Update(item);
                                }
                            }
                        }

                        // Only items with Id 0 are inserted. An item whose nonzero Id matches no
                        // stored company row is neither saved nor updated.
                        foreach (T item in items.Where(x => x.Id == 0).ToList())
                        {
                            changeLog.New.Add(item.Description);
                            session.Save(item);
                        }

                        // The log row is saved before Commit, so the changes and their description
                        // are committed together.
                        session.Save(new EventsLog(companyId, user, changeLog.ToString()));
                        transaction.Commit();
                    }
                }
            }, "Błąd podczas zapisu danych!");
        }

        /// <summary>
        /// The company's rows where the items of T carry IdCompany, as stores do; every row of a
        /// dictionary shared by all companies.
        /// </summary>
        private static ICriterion OfCompany<T>(int companyId)
        {
            return typeof(T).GetProperty("IdCompany") == null ? (ICriterion)Restrictions.Conjunction() : Restrictions.Eq("IdCompany", companyId);
        }

        /// <summary>
        /// Counts rows of T matching the caller's criterion and allows deletion only when the count
        /// is 0.
        /// </summary>
        public bool CanDeleteDictionaryItem<T>(ICriterion criterion)
        {
            return HandleException(
            () =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    ICriteria queryCriteria = session.CreateCriteria(typeof(T));

                    queryCriteria.Add(criterion);
                    queryCriteria.SetProjection(Projections.RowCount());

                    return queryCriteria.UniqueResult<int>() == 0;
                }
            }, "Błąd podczas pobierania danych słownika!");                
        }

        public int AddDictionaryItem<T>(int companyId, string user, string title, T item) where T : IDictionaryItem
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var changeLog = new ChangeLog(title);
                        changeLog.New.Add(item.Description);

                        session.Save(item);
                        session.Save(new EventsLog(companyId, user, changeLog.ToString()));
                        transaction.Commit();

                        // item.Id is read after Save, which assigns the identifier to the entity,
                        // so the new Id is returned.
                        return item.Id;
                    }
                }
            }, "Błąd podczas zapisu danych!");
        }
    }
}
