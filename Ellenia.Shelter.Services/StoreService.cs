/*
 * Manages the store dictionary and store categories by delegating most work to DictionaryService.
 * Deletion checks look for StoreItem rows, or for Category rows in the case of child categories,
 * that reference the id. Saves stamp the company id on each item, or write the store together with
 * an EventsLog entry in one flush.
 */
using System.Collections.Generic;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Stores;
using NHibernate.Criterion;

namespace Ellenia.Shelter.Services
{
    public class StoreService : BaseManager, IStoreService
    {
        /// <summary>
        /// The service is created once per StoreService and is used for all dictionary reads,
        /// checks and updates.
        /// </summary>
        private readonly DictionaryService _dictionaryService;

        public StoreService()
        {
            _dictionaryService = new DictionaryService();
        }

        public IList<Store> GetStores(int companyId)
        {
            return _dictionaryService.GetDictionary<Store>(companyId);
        }

        public bool CanDeleteStore(int companyId, int itemId)
        {
            // A store can be deleted only while no StoreItem refers to it through IdStore.
            return _dictionaryService.CanDeleteDictionaryItem<StoreItem>(Restrictions.Eq("IdStore", itemId));
        }

        public bool CanDeleteCategory(int companyId, int itemId)
        {
            // The category can be deleted only while no StoreItem and no subcategory refers to it.
            return _dictionaryService.CanDeleteDictionaryItem<StoreItem>(Restrictions.Eq("IdCategory", itemId))
                && _dictionaryService.CanDeleteDictionaryItem<Category>(Restrictions.Eq("IdParent", itemId));
        }

        public void UpdateStores(int companyId, string user, IList<Store> items)
        {
            foreach (var item in items)
            {
                // Every item is given the caller's company id before saving, whatever value it
                // arrived with.
                item.IdCompany = companyId;
            }

            _dictionaryService.UpdateDictionary(companyId, user, "Modyfikacja słownika magazynów", items);
        }

        public void UpdateStore(int companyId, string user, Store store)
        {
            HandleException(() =>
            {
                using (var session = SessionFactory.OpenSession())
                {
                    // The store and its log entry are written together by the single Flush below,
                    // without an explicit transaction.
                    session.SaveOrUpdate(store);
                    session.Save(new EventsLog(companyId, user,
                        "Modyfikacja słownika kategorii dla magazynu: " + store.Description));

                    session.Flush();
                }
            }, "Błąd podczas zapisu danych!");
        }
    }
}
