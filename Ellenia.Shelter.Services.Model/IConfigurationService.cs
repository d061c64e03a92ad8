using System.Collections.Generic;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Services.Model.Config;



namespace Ellenia.Shelter.Services.Model
{
    /// <summary>
    /// Every getter and update here is scoped to one company id. Each editable list follows the
    /// same pattern: a Get list, an Update that takes the whole list with the user name, and a
    /// CanDelete check by item id. UpdateKind is the only single-item update. UpdateInputTypes and
    /// UpdateOutputTypes name their second argument name, but it sits where the other updates take
    /// user. Races have a delete check here but no getter or update. AddRegion and AddCommune
    /// return the new id and take both a name and the item.
    /// </summary>
    public interface IConfigurationService : ICoreConfigurationService, ICompanyService, IDataLoaderService, IUserService, ISchemeService, ISettingsService
    {
        /// <summary>
        /// Получить конфигурацию для организации
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        Settings GetSettings(int idCompany);        

        /// <summary>
        /// Получить список схем приходов
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<InputScheme> GetInputSchemes(int idCompany);

        /// <summary>
        /// Получить список схем расходов
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<OutputScheme> GetOutputSchemes(int idCompany);

        /// <summary>
        /// Получить список схем леч. обработки
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<CureScheme> GetCureSchemes(int idCompany);

        /// <summary>
        /// Получить список схем вакцинации
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<VaccinationScheme> GetVaccinationSchemes(int idCompany);

        /// <summary>
        /// Unlike the other scheme getters, this one narrows by kind as well as by company.
        /// </summary>
        IList<VaccinationScheme> GetVaccinationRequiredSchemes(int idCompany, int kind);

        /// <summary>
        /// Получить список схем осмотра
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<InspectionScheme> GetInspectionSchemes(int idCompany);

        /// <summary>
        /// Получить список схем уведомлений
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<NotificationScheme> GetNotificationSchemes(int idCompany);

        /// <summary>
        /// Получить список боксов
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Box> GetBoxes(int idCompany);

        /// <summary>
        /// Получить список параметров
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Parameter> GetParameters(int idCompany);

        /// <summary>
        /// Получить список окрасов
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Colour> GetColours(int idCompany);

        /// <summary>
        /// Получить список состояний
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Condition> GetConditions(int idCompany);

        /// <summary>
        /// Получить список предпочтений
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Preference> GetPreferences(int idCompany);

        /// <summary>
        /// Получить список округов
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Region> GetRegions(int idCompany);

        /// <summary>
        /// Получить список размеров
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Size> GetSizes(int idCompany);

        /// <summary>
        /// Получить список вакцин
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Vaccine> GetVaccines(int idCompany);

        /// <summary>
        /// Получить список видов
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Kind> GetKinds(int idCompany);

        /// <summary>
        /// Получить список коммун
        /// </summary>
        /// <param name="idCompany">Идентификатор организации</param>
        IList<Commune> GetCommunes(int idCompany);

        /// <summary>
        /// Получить типы приходов
        /// </summary>
        IList<InputType> GetInputTypes(int companyId);

        /// <summary>
        /// Получить типы расходов
        /// </summary>
        IList<OutputType> GetOutputTypes(int companyId);

        /// <summary>
        /// Обновить боксы
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateBoxes(int companyId, string user, IList<Box> items);

        /// <summary>
        /// Обновить параметры
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateParameters(int companyId, string user, IList<Parameter> items);

        /// <summary>
        /// Обновить окрасы
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateColours(int companyId, string user, IList<Colour> items);

        /// <summary>
        /// Обновить состояния
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateConditions(int companyId, string user, IList<Condition> items);

        /// <summary>
        /// Обновить предпочтения
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdatePreferences(int companyId, string user, IList<Preference> items);

        /// <summary>
        /// Обновить округа
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateRegions(int companyId, string user, IList<Region> items);

        /// <summary>
        /// Обновить размеры
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateSizes(int companyId, string user, IList<Size> items);

        /// <summary>
        /// Обновить вакцины
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateVaccines(int companyId, string user, IList<Vaccine> items);

        /// <summary>
        /// Обновить вид
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="item">Элемент</param>
        void UpdateKind(int companyId, string user, Kind item);

        /// <summary>
        /// Обновить виды
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateKinds(int companyId, string user, IList<Kind> items);

        /// <summary>
        /// Обновить коммуны
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="user">Пользователь</param>
        /// <param name="items">Элементы</param>
        void UpdateCommunes(int companyId, string user, IList<Commune> items);

        /// <summary>
        /// Обновить типы приходов
        /// </summary>
        void UpdateInputTypes(int companyId, string name, IList<InputType> items);

        /// <summary>
        /// Обновить типы расходов
        /// </summary>
        void UpdateOutputTypes(int companyId, string name, IList<OutputType> items);

        /// <summary>
        /// Возможно ли удалить вид
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteKind(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить породу
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteRace(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить размер
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteSize(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить вакцину
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteVaccine(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить окрас
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteColour(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить состояние
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteCondition(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить предпочтение
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeletePreference(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить округ
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteRegion(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить коммуну
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteCommune(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить бокс
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteBox(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить параметр
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="itemId">Идентификатор удаляемого элемента</param>
        bool CanDeleteParameter(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить тип прихода
        /// </summary>
        bool CanDeleteInputType(int companyId, int itemId);

        /// <summary>
        /// Возможно ли удалить тип расхода
        /// </summary>
        bool CanDeleteOutputType(int companyId, int itemId);

        /// <summary>
        /// Добавляет округ по переданному имени
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="name">Имя округа</param>
        /// <param name="region">Округ</param>
        /// <returns>ИД округа</returns>
        int AddRegion(int companyId, string name, Region region);

        /// <summary>
        /// Добавляет коммуну по переданному имени
        /// </summary>
        /// <param name="companyId">Идентификатор фирмы</param>
        /// <param name="name">Имя коммуны</param>
        /// <param name="commune">Коммуна</param>
        /// <returns>ИД коммуны</returns>
        int AddCommune(int companyId, string name, Commune commune);

        IList<CleaningProduct> GetCleaningProducts(int companyId);

        void UpdateCleaningProducts(int companyId, string user, IList<CleaningProduct> items);

        bool CanDeleteCleaningProduct(int companyId, int itemId);
        
    }
}
