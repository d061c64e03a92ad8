/*
 * Plugs the shelter module into the core maintenance flow: it supplies this assembly's embedded
 * SQL updates, adds automatic schedule generation to start-up and provides the module's joined
 * permissions.
 */
using System.Reflection;
using Ellenia.Core.Services;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Services
{
    public class MaintenanceService : CoreMaintenanceService, IMaintenanceService
    {
        public override IDatabaseUpdatesProvider GetDatabaseUpdatesProvider()
        {
            // The executing assembly is the one that carries the embedded Updates and Views
            // scripts.
            return new DatabaseUpdateProvider(Assembly.GetExecutingAssembly());
        }

        public override void StartingActions(int idCompany)
        {
            // The core start-up actions run first, and the shelter's automatic tasks are generated
            // after them.
            base.StartingActions(idCompany);

            new ScheduleService().GenerateAutoTasks(idCompany);
        }

        public override string JoinPermissions()
        {
            return Permissions.JoinPermissions();
        }
    }
}
