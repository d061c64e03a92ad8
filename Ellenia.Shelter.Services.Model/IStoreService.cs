using System.Collections.Generic;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Stores;

namespace Ellenia.Shelter.Services.Model
{
    /// <summary>
    /// Stores follow the same pattern as the configuration lists: get, check before delete, and
    /// whole-list update. UpdateStore changes a single store, and categories have only a delete
    /// check here.
    /// </summary>
    public interface IStoreService : IDataLoaderService
    {
        /// <summary>
        /// Получить список магазинов
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        IList<Store> GetStores(int companyId);
        
        /// <summary>
        /// Возможно ли удалить магазин
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого магазина</param>
        bool CanDeleteStore(int companyId, int itemId);

        /// <summary>
        /// Обновить магазины
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateStores(int companyId, string user, IList<Store> items);

        /// <summary>
        /// Обновить магазин
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="store">Магазин</param>
        void UpdateStore(int companyId, string user, Store store);

        /// <summary>
        /// Возможно ли удалить категорию товара
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемой категории товара</param>
        bool CanDeleteCategory(int companyId, int itemId);
    }
}
