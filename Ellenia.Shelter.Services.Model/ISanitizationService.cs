/*
 * Service contract for sanitization records that extends IDataLoaderService with get by id, update
 * and delete, where update and delete also take a user string.
 */
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model.Sanitizations;

namespace Ellenia.Shelter.Services.Model
{
    public interface ISanitizationService : IDataLoaderService
    {
        Sanitization Get(int id);
        int Update(Sanitization item, string user);
        void Delete(int id, string user);
    }
}
