/*
 * Contract for shelter events and animal records, built on IDataLoaderService. It gives the next
 * event number per event type, checks whether numbers and chips exist, loads, saves and deletes
 * events, and reads and edits animals and their pictures. Numbers flow both ways: the GetNext
 * methods produce a Number, while Exist, GetEventId and GetAnimalId take one to find a record.
 * Group operations select animals through ICriterion lists instead of single ids.
 */
using System;
using System.Collections.Generic;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;
using Ellenia.Shelter.Services.Model.Stores;

namespace Ellenia.Shelter.Services.Model
{
    public interface IEventsService : IDataLoaderService
    {
        #region get

        /// <summary>
        /// Возвращает остаток на отчётную дату
        /// </summary>
        decimal GetLastBalance(int shelterId);

        /// <summary>
        /// Существует ли событие с данным номером
        /// </summary>
        /// <param name="number">Номер события</param>
        /// <param name="idCompany">Идентификатор фирмы</param>        
        /// <returns>Существует ли событие</returns>
        bool Exist(Number number, int idCompany);

        /// <summary>
        /// One generator per event type, and all six take the same date, numbering type, prefix
        /// and company. numberingType may be null.
        /// </summary>
        Number GetNextInputNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany);
        Number GetNextOutputNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany);
        Number GetNextCureNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany);
        Number GetNextVaccinationNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany);
        Number GetNextNotificationNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany);
        Number GetNextInspectionNumber(DateTime date, NumberingType? numberingType, string numberPrefix, int idCompany);
        /// <summary>
        /// Takes the animal's own id together with the chip number, so the answer is about animals
        /// other than the given one.
        /// </summary>
        bool ExistAnotherAnimalWithChip(int idAnimal, string chipNo);
        int GetEventId(Number number, int idCompany);
        Event GetEvent(int id);
        /// <summary>
        /// Every argument after item is optional and defaults to null, so an event can be saved
        /// with no documents, schedule or pictures. The returned int is an id.
        /// </summary>
        int SaveEvent(Event item, IList<Core.Services.Model.Config.Document> documents = null, Schedule schedule = null, AnimalPicture picture1 = null, AnimalPicture picture2 = null);
        void UpdateEvent(Event item);

        /// <summary>
        /// Both lookups return int?, so a search can yield no id. The second overload searches by
        /// event Number, and its notification flag defaults to false.
        /// </summary>
        int? GetAnimalId(string chipNo, int idCompany);
        int? GetAnimalId(Number number, int idCompany, bool notification = false);
        bool IsAnimalInShelter(int idAnimal);
        Animal GetAnimalData(int idAnimal);
        void DeleteAnimal(int idAnimal, string userSymbol);
        void UpdateAnimal(Animal animal, string userSymbol);
        void UpdateAnnotations(int idAnimal, string description, string userSymbol);
        /// <summary>
        /// Returns a dictionary keyed by int with string values. GetEventDocument then loads a
        /// single document by int id.
        /// </summary>
        IDictionary<int, string> GetEventDocumentNames(int type, int idEvent);
        Core.Services.Model.Config.Document GetEventDocument(int id);
        AnimalPicture GetAnimalPicture(int idAnimal);
        /// <summary>
        /// Takes only the bytes and returns an int. UpdateAnimalPicture instead takes a whole
        /// AnimalPicture plus a number.
        /// </summary>
        int SavePicture(byte[] data);
        void DeleteAnimalPicture(int idAnimal, int no, string userSymbol);
        void UpdateAnimalPicture(AnimalPicture animalPicture, int no, string userSymbol);

        #endregion

        void DeleteEvent(int id, string userSymbol);
        /// <summary>
        /// Batch form of DeleteEvent. Its id list has the same type that GetItemsToDelete returns.
        /// </summary>
        void DeleteEvents(IList<int> ids, string userSymbol);
        /// <summary>
        /// Either bound may be null. Each result row carries only an animal id.
        /// </summary>
        IList<WithoutVaccinationView> GetAnimalsWithoutVaccinations(DateTime? from, DateTime? to);
        /// <summary>
        /// The three group saves take a criterion list in place of an animal id, next to one Walk,
        /// Cure or Vaccination item.
        /// </summary>
        void SaveGroupWalks(IList<ICriterion> criterions, Walk item);
        void SaveGroupCures(IList<ICriterion> criterions, Cure item);
        void SaveGroupVaccinations(IList<ICriterion> criterions, Vaccination item);
        /// <summary>
        /// Takes a plain int, the same type as AnimalView.Mark.
        /// </summary>
        void MarkAnimal(int animalId, int mark);
        /// <summary>
        /// Returns ids as an IList&lt;int&gt;, which DeleteEvents accepts directly.
        /// </summary>
        IList<int> GetItemsToDelete(int olderThan);
    }
}
