/*
 * Stores and reads a shelter's animal events (admissions, releases, cures, vaccinations, walks and
 * others), their documents and pictures, and the animal fields those events change. Each public
 * method opens its own NHibernate session, and most run their body inside HandleException with an
 * error message. Every write runs in one transaction. The save, update and delete paths first
 * check that admissions and releases alternate on the animal's timeline (ValidateInputsOutputs).
 * They then copy event data onto the Animal (box, castration date, weight, status) and write an
 * EventsLog entry before committing. LoggedEvent picks the event whose company and number go into
 * the audit log when an animal itself changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Type;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;
using ICriterion = Ellenia.Core.Services.Model.Criteria.ICriterion;

namespace Ellenia.Shelter.Services
{
    /// <summary>
    /// Implements IEventsService and IDataLoaderService on top of BaseManager. It relies on
    /// BaseManager for SessionFactory and HandleException, and keeps no state of its own between
    /// calls.
    /// </summary>
    public class EventsService : BaseManager, IEventsService, IDataLoaderService
    {
        #region IEventsService Members

        /// <summary>
        /// Balance of the shelter's latest event, or 0 before its first one.
        /// </summary>
        public decimal GetLastBalance(int shelterId)
        {
            // Events are ordered by Date and then by Id, both descending, so when several events
            // share the latest date the one with the highest Id supplies the balance.
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var criteria = session.CreateCriteria(typeof(Event));
                        criteria.Add(Restrictions.Eq("IdCompany", shelterId));
                        criteria.AddOrder(NHibernate.Criterion.Order.Desc("Date")).AddOrder(NHibernate.Criterion.Order.Desc("Id"));
                        criteria.SetProjection(Projections.Property("Balance"));
                        criteria.SetMaxResults(1);
                        // The projection yields null when the shelter has no events, and the
                        // null-coalescing turns that into 0.
                        return criteria.UniqueResult<decimal?>() ?? 0;
                    }
                }, "Błąd podczas pobierania danych");
        }

        public bool Exist(Number number, int idCompany)
        {
            // GetEventId returns 0 when no event of this company carries the number, so any
            // positive Id means the number is taken.
            return GetEventId(number, idCompany) > 0;
        }

        public bool ExistAnotherAnimalWithChip(int idAnimal, string chipNo)
        {
            // Counts animals other than idAnimal that carry chipNo. This lets an animal keep its
            // own chip on edit while a second animal cannot take the same one.
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var criteria = session.CreateCriteria(typeof(Animal));
                        criteria.Add(Restrictions.Not(Restrictions.Eq("Id", idAnimal)));
                        criteria.Add(Restrictions.Eq("ChipNo", chipNo));
                        criteria.SetProjection(Projections.RowCount());
                        return criteria.UniqueResult<int>() > 0;
                    }
                }, "Błąd podczas pobierania danych");
        }

        /// <summary>
        /// Returns the Id of the company's event with this number, or 0 when there is none.
        /// </summary>
        public int GetEventId(Number number, int idCompany)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var criteria = session.CreateCriteria(typeof(Event));
                        criteria.Add(Restrictions.Eq("IdCompany", idCompany));
                        criteria.Add(Restrictions.Eq("Number", number));
                        criteria.SetProjection(Projections.Id());
                        // UniqueResult expects at most one match for a company and number; the Id
                        // projection is nullable so that no match becomes 0.
                        return criteria.UniqueResult<int?>() ?? 0;
                    }
                }, "Błąd podczas pobierania danych");
        }

        /// <summary>
        /// Each GetNext*Number method only fixes the event subclass passed to GetNextEventNumber,
        /// so numbering runs separately per event type within a company.
        /// </summary>
        public Number GetNextInputNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany)
        {
            return GetNextEventNumber<Input>(date, numberingType, numberPrefix, idCompany);
        }

        public Number GetNextOutputNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany)
        {
            return GetNextEventNumber<Output>(date, numberingType,numberPrefix, idCompany);
        }

        public Number GetNextCureNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany)
        {
            return GetNextEventNumber<Cure>(date, numberingType, numberPrefix, idCompany);
        }

        public Number GetNextVaccinationNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany)
        {
            return GetNextEventNumber<Vaccination>(date, numberingType, numberPrefix, idCompany);
        }

        public Number GetNextNotificationNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany)
        {
            return GetNextEventNumber<Notification>(date, numberingType,  numberPrefix, idCompany);
        }

        public Number GetNextInspectionNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany)
        {
            return GetNextEventNumber<Inspection>(date, numberingType, numberPrefix, idCompany);
        }

        /// <summary>
        /// Finds the highest existing number of type T for the company that matches the pattern
        /// from Number.AllIn, and returns its successor. When nothing matches, it returns
        /// Number.First for the numbering type and date. The body is not wrapped in
        /// HandleException, so exceptions reach the caller as thrown.
        /// </summary>
        private Number GetNextEventNumber<T>(DateTime date, NumberingType? numberingType, string prefix, int idCompany) where T : Event
        {
            using (var session = SessionFactory.OpenSession())
            {
                var criteria = session.CreateCriteria(typeof(T));
                criteria.Add(Restrictions.Eq("IdCompany", idCompany));
                // The Number property is used both as the LIKE subject and as the Max projection,
                // so "highest" means the largest stored value among the matching numbers, in
                // database order.
                var number = Projections.Property<T>(x => x.Number);
                var num = Number.AllIn(numberingType, date, prefix);
                criteria.Add(Restrictions.Like(number, num));
                criteria.SetProjection(Projections.Max(number));
                var lastNumber = criteria.UniqueResult<Number>();
                // A null maximum means no matching event exists yet, which starts a new sequence
                // instead of calling Next.
                return lastNumber != null ? lastNumber.Next() : Number.First(numberingType, date);
            }
        }

        #region Events CRUD

        public Event GetEvent(int id)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        // Get returns null for an unknown id; the session is disposed before the
                        // caller uses the returned entity.
                        return session.Get<Event>(id);
                    }
                }, "Błąd podczas pobierania danych");
        }

        /// <summary>
        /// An animal counts as in the shelter exactly when AnimalView has a row with its id. Unlike
        /// the neighbouring methods, this one is not wrapped in HandleException.
        /// </summary>
        public bool IsAnimalInShelter(int idAnimal)
        {
            using(var session=SessionFactory.OpenSession())
            {
                var item=session.Get<AnimalView>(idAnimal);
                return item!=null;
            }
        }

        /// <summary>
        /// Saves a new event, after rejecting a number already used in the company and an admission
        /// or release that breaks the alternation. In one transaction it applies the event to its
        /// animal and saves the animal, pictures, documents and schedule. It then writes an audit
        /// log entry and returns the new event's Id.
        /// </summary>
        public int SaveEvent(Event item, IList<Document> documents, Schedule schedule, AnimalPicture picture1 = null, AnimalPicture picture2 = null)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        // Events without a number skip the duplicate check; the check runs before
                        // the transaction opens and throws with the duplicate number in its
                        // message.
                        if (item.Number != null)
                        {
                            var criteria = session.CreateCriteria(typeof (Event));
                            criteria.Add(Restrictions.Eq("Number", item.Number));
                            criteria.Add(Restrictions.Eq("IdCompany", item.IdCompany));
                            criteria.SetProjection(Projections.Id());
                            var duplicatedNo = criteria.UniqueResult<int?>();
                            if (duplicatedNo.HasValue)
                                throw new Exception(string.Format("Dokument o numerze: {0} już istnieje",
                                                                  item.Number));

                        }

                        // Validation runs against item.Animal.Events before the new event is added
                        // to that collection.
                        ValidateInputsOutputs(item);

                        using (var transaction = session.BeginTransaction())
                        {
                            // The event's effect on the animal is copied before saving: a box
                            // change moves the animal to the new box, a cure whose CureType is 3
                            // stores the event date in Castration, and a weighting sets the
                            // current weight.
                            if (item is ChangeBox)
                            {
                                item.Animal.IdBox = (item as ChangeBox).IdBox;
                            }
                            if (item is Cure && (item as Cure).CureType == 3)
                            {
                                item.Animal.Castration = item.Date;
                            }
                            if (item is Weighting)
                            {
                                item.Animal.Weight = (item as Weighting).Weight;
                            }
                            // The event is not saved on its own here. It is added to the animal's
                            // Events collection, and the animal is saved below by SaveOrUpdate.
                            item.Animal.Events.Add(item);

                            if (item is Input)
                            {
                                // An admission of an animal that already has a weight also records
                                // a Weighting event on the admission date, so the weight has its
                                // own event history from the start.
                                if (item.Animal.Weight.HasValue)
                                {
                                    var weighting = new Weighting{Animal = item.Animal, Date = item.Date, Weight = item.Animal.Weight.Value};
                                    weighting.SetIdentityData();
                                    item.Animal.Events.Add(weighting);
                                }
                            }

                            // A picture is saved only when it has data; its Id exists only after
                            // session.Save, and that Id is then copied onto the animal before the
                            // animal is saved.
                            if (picture1 != null && picture1.Data != null)
                            {
                                session.Save(picture1);
                                item.Animal.IdPicture = picture1.Id;
                            }
                            if (picture2 != null && picture2.Data != null)
                            {
                                session.Save(picture2);
                                item.Animal.IdPicture2 = picture2.Id;
                            }

                            session.SaveOrUpdate(item.Animal);

                            // Each document gets its own Save and an EventDocument row tying the
                            // document Id to item.Id. This runs after SaveOrUpdate(item.Animal),
                            // whose item.Id it reads.
                            if (documents != null)
                            {
                                foreach (var doc in documents)
                                {
                                    session.Save(doc);
                                    session.Save(new EventDocument { IdDocument = doc.Id, IdEvent = item.Id });
                                }
                            }
                            
                            if (schedule != null)
                            {
                                // The schedule's IdContract takes the animal's Id, which is null
                                // if item.Animal is null.
                                schedule.IdContract = item.Animal?.Id;
                                session.Save(schedule);
                            }

                            var user = session.Get<User>(item.IdUser);
                            // A box change is described by its Box, any other event by its Number;
                            // both descriptions add the date and the animal's chip number.
                            var description = item is ChangeBox
                                                  ? string.Format("{0}: {1}, w dniu: {2:d}, nr chip-a: {3}",
                                                                  item.Operation, (item as ChangeBox).Box, item.Date,
                                                                  item.Animal.ChipNo)
                                                  : string.Format("{0} numer: {1}, w dniu: {2:d}, nr chip-a: {3}",
                                                                  item.Operation, item.Number, item.Date,
                                                                  item.Animal.ChipNo);
                            // user?.Symbol lets the log entry be written with a null symbol when
                            // item.IdUser matches no User.
                            session.Save(new EventsLog(item.IdCompany, user?.Symbol, description));
                            transaction.Commit();
                            return item.Id;
                        }
                    }
                }, "Błąd podczas zapisu danych");            
        }

        /// <summary>
        /// Updates an existing event and its animal in one transaction, after the same admission
        /// and release check as SaveEvent, then logs the edit. Unlike SaveEvent, it does not check
        /// the number for duplicates.
        /// </summary>
        public void UpdateEvent(Event item)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        ValidateInputsOutputs(item);

                        using (var transaction = session.BeginTransaction())
                        {
                            // Editing an older box change must not move the animal, so the box is
                            // copied only when this event is the last ChangeBox in the animal's
                            // Events collection.
                            if (item is ChangeBox && item == item.Animal.Events.OfType<ChangeBox>().LastOrDefault())
                            {
                                item.Animal.IdBox = (item as ChangeBox).IdBox;
                            }
                            // Only the last cure with CureType 3 in the animal's Events collection
                            // sets Castration, so editing an earlier one leaves the stored date
                            // alone.
                            if (item is Cure && (item as Cure).CureType == 3 && item == item.Animal.Events.OfType<Cure>().LastOrDefault(x => x.CureType == 3))
                             {
                                item.Animal.Castration = item.Date;
                            }
                            // Likewise, only the last weighting in the collection updates the
                            // animal's current weight.
                            if (item is Weighting && item == item.Animal.Events.OfType<Weighting>().LastOrDefault())
                            {
                                item.Animal.Weight = (item as Weighting).Weight;
                            }
                            
                            // The animal is updated before the event, both inside the same
                            // transaction, so the copied fields and the event commit together.
                            session.Update(item.Animal);
                            session.Update(item);

                            var user = session.Get<User>(item.IdUser);
                            var description = string.Format("Edycja danych operacji: {0} numer: {1}, nr chip-a: {2}", item.Operation, item.Number, item.Animal.ChipNo);
                            session.Save(new EventsLog(item.IdCompany, user?.Symbol, description));

                            transaction.Commit();
                        }
                    }
                }, "Błąd podczas zapisu danych");
        }

        /// <summary>
        /// Deletes one event and undoes its effect on the animal: the previous box, a cleared
        /// castration date, or the status flipped by an admission or release. It then removes the
        /// event's document links and documents and writes a log entry, all in one transaction.
        /// </summary>
        public void DeleteEvent(int idEvent, string userSymbol)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var item = session.Get<Event>(idEvent);
                        // An unknown id throws before anything is changed.
                        if (item == null)
                            throw new Exception("Nieprawidłowy identyfikator operacji!");
                                                
                        // Validation runs on the stored event before removal. The event itself is
                        // excluded from both searches by its Id, so this checks the animal's
                        // remaining admissions and releases.
                        ValidateInputsOutputs(item);
                        var animal = item.Animal;
                        if(item is ChangeBox)
                        {
                            // Reverting a box change uses the IdPrevBox stored on the event, not a
                            // search through earlier box changes.
                            animal.IdBox = (item as ChangeBox).IdPrevBox;
                        }
                        if (item is Cure && (item as Cure).CureType == 3)
                        {
                            animal.Castration = null;
                        }
                        // Deleting an admission marks the animal as out of the shelter, and deleting
                        // a release marks it as in.
                        if (item is Input)
                        {
                            animal.Status = Animal.OUT;
                        }
                        if (item is Output)
                        {
                            animal.Status = Animal.IN;
                        }
                        // Removing the event from the animal's collection before
                        // session.Update(animal) keeps the animal's Events consistent with the
                        // deletion committed below.
                        animal.Events.Remove(item);
                        // The links are read before the transaction; the loop then deletes the
                        // link rows first and the documents after them.
                        var q = session.CreateCriteria<EventDocument>();
                        q.Add(Restrictions.Eq("IdEvent", item.Id));
                        var docs = q.List<EventDocument>();
                        using (var transaction = session.BeginTransaction())
                        {
                            session.Update(animal);
                            foreach (var doc in docs)
                            {                                
                                session.Delete(doc);
                            }
                            // Distinct makes each document delete run once even when the same
                            // document is linked more than once to this event.
                            foreach(var iddoc in docs.Select(x=>x.IdDocument).Distinct())
                            {
                                session.Delete(string.Format("FROM Document ED WHERE ED.Id = {0}", iddoc));
                            }
                            // The log entry is written only for an event whose IdCompany is above
                            // 0, and its text uses the event's string form.
                            if (item.IdCompany > 0)
                            {
                                session.Save(new EventsLog(item.IdCompany, userSymbol, string.Format("Usunięcie operacji '{0}'", item)));
                            }
                            session.Delete(item);
                            transaction.Commit();
                        }
                    }
                }, "Błąd podczas usuwania danych!");
        }

        /// <summary>
        /// Each id is deleted by a separate DeleteEvent call with its own session and transaction.
        /// If one fails, the earlier deletions stay committed and the later ids are not attempted.
        /// </summary>
        public void DeleteEvents(IList<int> ids, string userSymbol)
        {
            foreach (var id in ids)
            {
                DeleteEvent(id, userSymbol);
            }
        }

        /// <summary>
        /// Enforces that an animal's admissions (Input) and releases (Output) alternate in date
        /// order. A new admission must not directly follow another admission, nor be directly
        /// followed by one, and the same holds for releases. Events of other types are not checked.
        /// For example, with an Input Id 5 on day 10 and an Output Id 8 on day 20, an Output on day
        /// 15 has Input 5 as its previous event but Output 8 as its next, so it throws.
        /// </summary>
        private void ValidateInputsOutputs(Event item)
        {
            if (item is Input || item is Output)
            {
                // The previous event is the latest Input or Output dated on or before this event,
                // other than the event itself; on equal dates the higher Id counts as later.
                var prevInputOutput =
                    item.Animal.Events.Where(
                        e => e.Id != item.Id && (e is Input || e is Output) && e.Date <= item.Date).OrderByDescending(
                            x => x.Date).ThenByDescending(x => x.Id).FirstOrDefault();
                // A previous Input before a new Input means the animal was never released in
                // between; with no previous event, prevInputOutput is null and neither check
                // fires.
                if (item is Input && prevInputOutput is Input)
                    throw new Exception("Nie można zarejestrować przyjęcia z podaną datą. Brak wydania z wcześniejszą datą");

                if (item is Output && prevInputOutput is Output)
                    throw new Exception("Nie można zarejestrować wydania z podaną datą. Brak przyjęcia z wcześniejszą datą");

                // Finds the earliest admission or release dated on or after this event. On the
                // event's own date only Ids above the previous match are considered, so the event
                // found by the backward search is never picked up again as the next one.
                var nextInputOutput =
                    item.Animal.Events.Where(
                        e => e.Id != item.Id && (e.Date > item.Date || e.Id > (prevInputOutput?.Id??0)) && (e is Input || e is Output) && e.Date >= item.Date).OrderBy(
                            x => x.Date).ThenBy(x => x.Id).FirstOrDefault();
                // With the example above, an Input on day 25 has Output 8 as its previous event
                // and no next event, so both checks pass.
                if (item is Input && nextInputOutput is Input)
                    throw new Exception("Nie można zarejestrować przyjęcia z podaną datą. Zarejetrowano przyjęcie z data późniejszą");

                if (item is Output && nextInputOutput is Output)
                    throw new Exception("Nie można zarejestrować wydania z podaną datą.  Zarejetrowano wydanie z data późniejszą");
            }
        }

        #endregion

        #region Walks CRUD

        /// <summary>
        /// Returns the Id of the first animal whose ChipNo equals chipNo, or null when there is
        /// none; idCompany does not enter the query.
        /// </summary>
        public int? GetAnimalId(string chipNo, int idCompany)
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    var animal = session.QueryOver<Animal>().Where(x => x.ChipNo == chipNo).Take(1).SingleOrDefault();
                    return animal?.Id;
                }
            }, "Błąd podczas pobierania danych");
        }

        /// <summary>
        /// Looks up the admission, or the notification when notification is true, carrying this
        /// number in the company, and returns its IdAnimal, or null when none matches.
        /// </summary>
        public int? GetAnimalId(Number number, int idCompany, bool notification = false)
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // UniqueResult throws if the company has more than one admission (or
                    // notification) with this number.
                    var input = session.CreateCriteria(notification ? typeof(Notification) : typeof(Input))
                        .Add(Restrictions.Eq("Number", number))
                        .Add(Restrictions.Eq("IdCompany", idCompany))
                        .UniqueResult<Event>();
                    return input?.IdAnimal;
                    
                }
            }, "Błąd podczas pobierania danych");
        }

        /// <summary>
        /// The admission, or the notification of an animal never admitted: it supplies the
        /// company and number written to the audit log of the animal's changes.
        /// </summary>
        private static Event LoggedEvent(Animal animal)
        {
            // Animals with an admission use their first admission in the Events collection.
            // Otherwise the first notification is used, and First throws when the animal has
            // neither.
            return animal.Events.OfType<Input>().FirstOrDefault() ?? (Event)animal.Events.OfType<Notification>().First();
        }

        public Animal GetAnimalData(int idAnimal)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        // Returns null for an unknown id.
                        return session.Get<Animal>(idAnimal);
                    }
                }, "Błąd podczas pobierania danych");
        }

        /// <summary>
        /// Updates the animal and logs the change under LoggedEvent's company and number.
        /// LoggedEvent runs before the transaction, so an animal with neither admission nor
        /// notification throws without writing anything.
        /// </summary>
        public void UpdateAnimal(Animal animal, string userSymbol)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var input = LoggedEvent(animal);

                        using (var transaction = session.BeginTransaction())
                        {
                            session.Update(animal);
                            session.Save(new EventsLog(input.IdCompany, userSymbol, string.Format("Modyfikacja danych zwierzęcia: {0}, nr chip-a: {1}", input.Number, animal.ChipNo)));
                            transaction.Commit();
                        }
                    }
                }, "Błąd podczas zapisu danych");
        }

        /// <summary>
        /// Deletes an animal with every document linked to any of its events, then logs the
        /// deletion. The first admission is read up front, because the log entry needs its company
        /// and number after the animal is gone.
        /// </summary>
        public void DeleteAnimal(int idAnimal, string userSymbol)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        // Get returns null for an unknown id, and the next line then dereferences
                        // it.
                        var animal = session.Get<Animal>(idAnimal);
                        var input = animal.Events.OfType<Input>().FirstOrDefault();
                        var ids = animal.Events.Select(x => x.Id).ToArray();
                        // The document links for all of the animal's event ids are fetched in one
                        // IN query before the transaction starts.
                        var q = session.CreateCriteria<EventDocument>();
                        q.Add(Restrictions.In("IdEvent", ids));
                        var docs = q.List<EventDocument>();
                        using (var transaction = session.BeginTransaction())
                        {
                            // Link rows go first, then each distinct document, then the animal,
                            // all inside one transaction.
                            foreach (var doc in docs)
                            {
                                session.Delete(doc);
                            }
                            foreach (var iddoc in docs.Select(x => x.IdDocument).Distinct())
                            {
                                session.Delete(string.Format("FROM Document ED WHERE ED.Id = {0}", iddoc));
                            }
                            session.Delete(animal);
                            // No log entry is written for an animal that has no admission.
                            if (input != null)
                                session.Save(new EventsLog(input.IdCompany, userSymbol, string.Format("Usunięcie danych zwierzęcia: {0}, nr chip-a: {1}", input.Number, animal.ChipNo)));
                            transaction.Commit();
                        }
                    }
                }, "Błąd podczas usuwania danych");
        }

        /// <summary>
        /// Replaces the animal's Note with description and logs the change under LoggedEvent's
        /// company and number, in one transaction.
        /// </summary>
        public void UpdateAnnotations(int idAnimal, string description, string userSymbol)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var animal = session.Get<Animal>(idAnimal);
                        var input = LoggedEvent(animal);
                        animal.Note = description;
                        using (var transaction = session.BeginTransaction())
                        {
                            session.Save(animal);
                            session.Save(new EventsLog(input.IdCompany, userSymbol, string.Format("Modyfikacja dodatkowych uwag dla zwierzęcia: {0}, nr chip-a: {1}", input.Number, animal.ChipNo)));
                            transaction.Commit();
                        }
                    }
                }, "Błąd podczas zapisu uwag dodatkowych!");
        }

        /// <summary>
        /// Returns document Id to title for the given event and document Type. ToDictionary throws
        /// if the view returns two rows with the same IdDocument.
        /// </summary>
        public IDictionary<int, string> GetEventDocumentNames(int type, int idEvent)
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    var criteria = session.CreateCriteria(typeof(DocumentView));
                    criteria.Add(Restrictions.Eq("IdEvent", idEvent));
					criteria.Add(Restrictions.Eq("Type", type));
                    return criteria.List<DocumentView>().ToDictionary(x => x.IdDocument, y => y.Title);
                }
            }, "Błąd podczas odczytu danych dokumentów!");
        }

        public Document GetEventDocument(int id)
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // Loads the document through the named query GetDocument, with id bound as an
                    // Int32 parameter.
                    return session.GetNamedQuery("GetDocument").SetInt32("id", id).UniqueResult<Document>();
                }
            }, "Błąd podczas odczytu danych dokumentów!");
        }

        public AnimalPicture GetAnimalPicture(int id)
        {
            return HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // Loads the picture through the named query GetPicture, with id bound as an
                    // Int32 parameter.
                    return session.GetNamedQuery("GetPicture").SetInt32("id", id).UniqueResult<AnimalPicture>();
                }
            }, "Błąd podczas odczytu zdjęcia!");
        }

        /// <summary>
        /// Deletes one or both of the animal's pictures: no 0 clears the first slot, 1 the second,
        /// and -1 both. Any other value clears nothing, but the animal is still saved and a log
        /// entry is still written.
        /// </summary>
        public void DeleteAnimalPicture(int idAnimal, int no, string userSymbol)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var animal = session.Get<Animal>(idAnimal);
                        var input = LoggedEvent(animal);
                        using (var transaction = session.BeginTransaction())
                        {
                            if (no == 0 || no == -1)
                            {
                                // The stored picture row is deleted only when the slot holds an
                                // id; the slot is set to null either way.
                                if (animal.IdPicture.HasValue)
                                {
                                    session.Delete(string.Format("FROM AnimalPicture AP WHERE AP.Id = {0}",
                                                                 animal.IdPicture.Value));
                                }
                                animal.IdPicture = null;
                            }
                            if (no == 1 || no == -1)
                            {
                                if (animal.IdPicture2.HasValue)
                                {
                                    session.Delete(string.Format("FROM AnimalPicture AP WHERE AP.Id = {0}",
                                                                 animal.IdPicture2.Value));
                                }
                                animal.IdPicture2 = null;
                            }
                            session.Save(animal);
                            session.Save(new EventsLog(input.IdCompany, userSymbol, string.Format("Usunięcie zdjęcia dla zwierzęcia: {0}, nr chip-a: {1}", input.Number, animal.ChipNo)));

                            transaction.Commit();
                        }
                    }
                }, "Błąd podczas usuwania zdjęcia!");
        }

        /// <summary>
        /// Stores raw picture bytes as a new AnimalPicture and returns the Id the session assigns
        /// on Save.
        /// </summary>
        public int SavePicture(byte[] data)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var picture = new AnimalPicture {Data = data};
                        session.Save(picture);
                        return picture.Id;
                    }
                }, "Błąd podczas zapisu zdjęcia!");
        }

        /// <summary>
        /// Replaces a picture slot of the animal named by animalPicture.IdAnimal. no 0 means the
        /// first slot, and any other value the second. The old picture row is deleted before the
        /// new one is saved and its Id written to the slot, then the change is logged.
        /// </summary>
        public void UpdateAnimalPicture(AnimalPicture animalPicture, int no, string userSymbol)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var animal = session.Get<Animal>(animalPicture.IdAnimal);
                        var input = LoggedEvent(animal);
                        using (var transaction = session.BeginTransaction())
                        {
                            // The slot is chosen by the same rule as the assignment further down,
                            // so the deleted picture is always the one being replaced.
                            var id = no == 0 ? animal.IdPicture : animal.IdPicture2;
                            if (id.HasValue)
                            {
                                session.Delete(string.Format("FROM AnimalPicture AP WHERE AP.Id = {0}", id.Value));
                            }
                            session.Save(animalPicture);
                            if (no == 0)
                            {
                                animal.IdPicture = animalPicture.Id;
                            }
                            else
                            {
                                animal.IdPicture2 = animalPicture.Id;
                            }
                            session.Save(animal);
                            session.Save(new EventsLog(input.IdCompany, userSymbol, string.Format("Zapis zdjęcia dla zwierzęcia: {0}, nr chip-a: {1}", input.Number, animal.ChipNo)));
                            transaction.Commit();
                        }
                    }
                }, "Błąd podczas zapisu zdjęcia!");
        }


        /// <summary>
        /// Runs the named query GetAnimalsWithoutVaccination with optional from and to bounds.
        /// </summary>
        public IList<WithoutVaccinationView> GetAnimalsWithoutVaccinations(DateTime? from, DateTime? to)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var query = session.GetNamedQuery("GetAnimalsWithoutVaccination");
                        // A missing bound is still bound, as a null typed as DateTime, so the
                        // named query always receives both parameters.
                        query = from != null
                                    ? query.SetDateTime("from", from.Value)
                                    : query.SetParameter("from", null, NHibernateUtil.DateTime);
                        query = to != null
                                    ? query.SetDateTime("to", to.Value)
                                    : query.SetParameter("to", null, NHibernateUtil.DateTime);
                        return query.List<WithoutVaccinationView>();
                    }
                }, "Błąd podczas odczytu danych szczepień!");
        }


        #endregion

        /// <summary>
        /// Creates one Walk per animal in AnimalView that matches the given criteria. Each walk
        /// copies the template's fields, Number included, so all walks in the group share one
        /// number. A single log entry covers the whole group.
        /// </summary>
        public void SaveGroupWalks(IList<ICriterion> criterions, Walk walkTemplate)
        {
            HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        var criteria = session.CreateCriteria(typeof (AnimalView));
                        // Each ICriterion is turned into an NHibernate criterion by
                        // CriteriaBuilder.Create; with an empty list every AnimalView row is
                        // selected.
                        foreach (var c in criterions)
                            criteria.Add(CriteriaBuilder.Create(c));
                        var items = criteria.List<AnimalView>();

                        using (var transaction = session.BeginTransaction())
                        {
                            foreach (var item in items)
                            {
                                // The view row only supplies the Id; the Animal entity is loaded
                                // so that the walk references a real animal.
                                var animal = session.Get<Animal>(item.Id);
                                var walk = new Walk
                                {
                                    Date = walkTemplate.Date,
                                    Time = walkTemplate.Time,
                                    IdUser = walkTemplate.IdUser,
                                    IdUser1 = walkTemplate.IdUser1,
                                    IdCompany = walkTemplate.IdCompany,
                                    IdSchema = walkTemplate.IdSchema,
                                    Balance = walkTemplate.Balance,
                                    Number = walkTemplate.Number,
                                    RegDescription = walkTemplate.RegDescription,
                                    Type = walkTemplate.Type,
                                    Description = walkTemplate.Description,
                                    Animal = animal
                                };
                                session.Save(walk);
                            }
                            var user = session.Get<User>(walkTemplate.IdUser);
                            session.Save(new EventsLog(walkTemplate.IdCompany, user?.Symbol, string.Format("{0} zbiorcze zwierząt, w dniu: {1:d}", walkTemplate.Operation, walkTemplate.Date)));
                            transaction.Commit();
                        }
                    }

                }, "Błąd podczas zapisu danych wyprowadzeń!");
        }

        /// <summary>
        /// Creates one Cure per matching animal from the template and logs the group once. Unlike
        /// group walks, numbers advance per animal: the first cure takes the template's Number N,
        /// the second N.Next(), the third N.Next().Next(), and so on.
        /// </summary>
        public void SaveGroupCures(IList<ICriterion> criterions, Cure cureTemplate)
        {
            HandleException(() =>
                            {
                                using (var session = SessionFactory.OpenSession())
                                {
                                    var criteria = session.CreateCriteria(typeof (AnimalView));
                                    foreach (var c in criterions)
                                        criteria.Add(CriteriaBuilder.Create(c));
                                    var items = criteria.List<AnimalView>();
                                    var number=cureTemplate.Number;
                                    using (var transaction = session.BeginTransaction())
                                    {
                                        foreach (var item in items)
                                        {
                                            var animal = session.Get<Animal>(item.Id);
                                            var cure = new Cure
                                            {
                                                Date = cureTemplate.Date,
                                                Time = cureTemplate.Time,
                                                IdUser = cureTemplate.IdUser,
                                                IdUser1 = cureTemplate.IdUser1,
                                                IdUser2 = cureTemplate.IdUser2,
                                                IdCompany = cureTemplate.IdCompany,
                                                IdSchema = cureTemplate.IdSchema,
                                                Balance = cureTemplate.Balance,
                                                Number = number,
                                                RegDescription = "Leczenie - " + animal.ChipNo,
                                                Description = cureTemplate.Description,
                                                CureType = cureTemplate.CureType,
                                                Diagnosis = cureTemplate.Diagnosis,
                                                Remarks = cureTemplate.Remarks,
                                                Schema = cureTemplate.Schema,
                                                Animal = animal
                                            };
                                            session.Save(cure);
                                            // Advancing after the save gives each animal its own
                                            // consecutive number within this one transaction.
                                            number = number.Next();
                                        }
                                        var user = session.Get<User>(cureTemplate.IdUser);
                                        session.Save(new EventsLog(cureTemplate.IdCompany, user?.Symbol, string.Format("{0} zbiorcze zwierząt, w dniu: {1:d}", cureTemplate.Operation, cureTemplate.Date)));
                                        transaction.Commit();
                                    }
                                }

                            }, "Błąd podczas zapisu danych wyprowadzeń!");
        }

        /// <summary>
        /// Creates one Vaccination per matching animal from the template, numbered consecutively
        /// from the template's Number, and logs the group once.
        /// </summary>
        public void SaveGroupVaccinations(IList<ICriterion> criterions, Vaccination vaccinationTemplate)
        {
            HandleException(() =>
                            {
                                using (var session = SessionFactory.OpenSession())
                                {
                                    var criteria = session.CreateCriteria(typeof (AnimalView));
                                    foreach (var c in criterions)
                                        criteria.Add(CriteriaBuilder.Create(c));
                                    var items = criteria.List<AnimalView>();
                                    var number = vaccinationTemplate.Number;
                                    using (var transaction = session.BeginTransaction())
                                    {
                                        foreach (var item in items)
                                        {
                                            var animal = session.Get<Animal>(item.Id);
                                            var vaccination = new Vaccination
                                            {
                                                Date = vaccinationTemplate.Date,
                                                Time = vaccinationTemplate.Time,
                                                IdUser = vaccinationTemplate.IdUser,
                                                IdUser1 = vaccinationTemplate.IdUser1,
                                                IdCompany = vaccinationTemplate.IdCompany,
                                                IdSchema = vaccinationTemplate.IdSchema,
                                                Balance = vaccinationTemplate.Balance,
                                                Number = number,
                                                RegDescription = "Szczepienie - " + animal.ChipNo,
                                                Description = vaccinationTemplate.Description,
                                                IdVaccine = vaccinationTemplate.IdVaccine,
                                                Remarks = vaccinationTemplate.Remarks,
                                                SerieAndNumber = vaccinationTemplate.SerieAndNumber,
                                                ValidDate = vaccinationTemplate.ValidDate,
                                                Animal = animal
                                            };
                                            session.Save(vaccination);
                                            // Advancing after the save gives each animal its own
                                            // consecutive number within this one transaction.
                                            number = number.Next();
                                        }
                                        var user = session.Get<User>(vaccinationTemplate.IdUser);
                                        session.Save(new EventsLog(vaccinationTemplate.IdCompany, user?.Symbol, string.Format("{0} zbiorcze zwierząt, w dniu: {1:d}", vaccinationTemplate.Operation, vaccinationTemplate.Date)));

                                        transaction.Commit();
                                    }
                                }

                            }, "Błąd podczas zapisu danych wyprowadzeń!");
        }
        #region Delete      

        /// <summary>
        /// Sets the animal's Mark and writes it with an explicit Flush rather than a transaction.
        /// </summary>
        public void MarkAnimal(int animalId, int mark)
        {
            HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    var animal = session.Get<Animal>(animalId);
                    animal.Mark = mark;
                    session.Update(animal);
                    session.Flush();
                }
            }, "Błąd podczas modyfikacji danych!");
        }

        /// <summary>
        /// Returns the Ids of animals last released more than olderThan years before today. For
        /// example, with olderThan 2, a release before the day two years ago qualifies. An animal
        /// is dropped when it is in AnimalView, or when it has any release on or after that day.
        /// </summary>
        public IList<int> GetItemsToDelete(int olderThan)
        {
            return HandleException(() =>
                {
                    using (var session = SessionFactory.OpenSession())
                    {
                        // The cutoff is counted from DateTime.Today, so the time of day does not
                        // shift it.
                        var date = DateTime.Today.AddYears(-olderThan);
                        // An animal back in the shelter, or released again since, is not old data.
                        var current = session.Query<AnimalView>().Select(x => x.Id).ToList()
                            .Concat(session.Query<AnimalOutView>().Where(x => x.OutputDate >= date).Select(x => x.IdAnimal).ToList());
                        // Except compares against both current lists and also removes duplicate
                        // Ids, so an animal with several old releases appears once.
                        return session.Query<AnimalOutView>().Where(x => x.OutputDate < date).Select(x=>x.IdAnimal).ToList().Except(current).ToList();
                    }
                }, "Błąd podczas pobierania danych!");
        }
        #endregion

        #endregion
    }
}
