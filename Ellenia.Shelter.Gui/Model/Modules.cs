/*
 * Supplies the application's module menu. Each module is a captioned group with an icon path and a
 * list of options. Each option pairs a caption, a tooltip and a role string with the view model it
 * opens. GetEmergencyModules returns only a module made of nulls and a company configuration entry
 * with no role, while GetStandardModules builds the full menu. Every view model is created when
 * the lists are built, and the schedule module's counter is fetched from the schedule service on
 * each call.
 */
using System.Collections.Generic;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Core.Services.Model;

namespace Ellenia.Shelter.Gui.Model
{
    public class Modules : IModulesProvider
    {
        /// <summary>
        /// The single option has a null role. Its CompanyViewModel gets callbacks to log the
        /// current user out, reset users and read the current Global.Settings.
        /// </summary>
        public IList<Core.Gui.Model.Module> GetEmergencyModules()
        {
            return new List<Core.Gui.Model.Module>
                       {
                           new Core.Gui.Model.Module(null, null, null, null),
                           new Core.Gui.Model.Module(Resources.MODULE_CONFIGURATION, Resources.MODULE_CONFIGURATION_TOOLTIP, ImagePath("config.png"), new List<Option>
                                                                                                                                                 {
                                                                                                                                                     new Option(Resources.MODULE_CONFIGURATION_COMPANY, 
                                                                                                                                                         Resources.MODULE_CONFIGURATION_COMPANY_TOOLTIP, null, 
                                                                                                                                                         new CompanyViewModel(Permissions.All, () => MainWindowModel.Current.LogoutUser(), () => Global.ResetUsers(), () => Global.Settings))
                                                                                                                                                 }),
                       };
        }

        /// <summary>
        /// Builds each option list first, then wraps the lists in modules in menu order: details,
        /// registry, customers, statistics, schedule, a module made of nulls, then configuration.
        /// </summary>
        public IList<Core.Gui.Model.Module> GetStandardModules()
        {
            // The string passed third to each Option is the role it needs: "1" here, "100" for
            // customers, "400" schedule, "500"-"539" configuration and "600" statistics.
            var animalDetails = new List<Option>
                                    {
                                        new Option(Resources.MODULE_ANIMAL_DETAILS2, Resources.MODULE_ANIMAL_DETAILS_TOOLTIP, "1", new AnimalCardViewModel()),
                                        new Option(Resources.MODULE_NOTIFICATION_DETAILS, Resources.MODULE_NOTIFICATION_DETAILS_TOOLTIP, "1", new NotificationCardViewModel())
                                    };

            var animalRegistry = new List<Option>
                                     {
                                         new Option(Resources.MODULE_ANIMAL_IN_REGISTRY, Resources.MODULE_ANIMAL_IN_REGISTRY_TOOLTIP, "1", new AnimalsViewModel()),
                                         new Option(Resources.MODULE_ANIMAL_OUT_REGISTRY, Resources.MODULE_ANIMAL_OUT_REGISTRY_TOOLTIP, "1", new AnimalsOutViewModel()),
                                         new Option(Resources.MODULE_ANIMAL_NOTIFICATION, Resources.MODULE_ANIMAL_NOTIFICATION_TOOLTIP, "1", new NotificationsViewModel()),
                                     };

            var customers = new List<Option>
                                {
                                    new Option(Resources.MODULE_CUSTOMERS_REGISTRY, Resources.MODULE_CUSTOMERS_REGISTRY_TOOLTIP, "100", new CustomersViewModel())
                                };

            // Building this list constructs the statistic view models, and two of them resolve
            // IStatisticsService in their constructors, so the service locator must already
            // provide that service.
            var statistics = new List<Option>
                                 {
                                     new Option(Resources.MODULE_ANIMAL_INPUT_OUTPUT_STATISTIC, Resources.MODULE_ANIMAL_INPUT_OUTPUT_STATISTIC_TOOLTIP, "600", new InputOutputStatisticViewModel()),
                                     new Option(Resources.MODULE_ANIMAL_STATE_STATISTIC, Resources.MODULE_ANIMAL_STATE_STATISTIC_TOOLTIP, "600", new AnimalStateStatisticViewModel()),
                                     new Option(Resources.MODULE_OTHERS_STATISTIC, Resources.MODULE_OTHERS_STATISTIC_TOOLTIP, "600", new OthersStatisticsViewModel()),
                                     new Option(Resources.MODULE_STATISTICS_EVENTS_STORY, Resources.MODULE_STATISTICS_EVENTS_STORY_TOOLTIP, "600", new LogsViewModel())
                                 };

            var schedule = new List<Option>
                               {
                                   new Option(Resources.MODULE_SCHEDULE_PLANNING, Resources.MODULE_SCHEDULE_PLANNING_TOOLTIP, "400", new ScheduleViewModel()),
                                   new Option(Resources.MODULE_SCHEDULE_HISTORY, Resources.MODULE_SCHEDULE_HISTORY_TOOLTIP, "400", new ScheduleHistoryViewModel())
                               };
            // Queried while the menu is built, so the counter reflects the schedule count at that
            // moment for the current Global.CompanyId.
            var scheduleInfo = ScheduleTaskCounter();

            // Unlike the emergency CompanyViewModel, the ShelterViewModel here gets logout and
            // settings callbacks but no reset-users callback.
            var config = new List<Option>
                             {
                                 new Option(Resources.MODULE_CONFIGURATION_COMPANY, Resources.MODULE_CONFIGURATION_COMPANY_TOOLTIP, "500", 
                                    new ShelterViewModel(Permissions.All, () => MainWindowModel.Current.LogoutUser(), () => Global.Settings)),
                                 new Option(Resources.MODULE_CONFIGURATION_SCHEMES, Resources.MODULE_CONFIGURATION_SCHEMES_TOOLTIP, "529", 
                                    new SchemesViewModel(new SchemeModifyHelper())),
                                 new Option(Resources.MODULE_CONFIGURATION_OTHERS, Resources.MODULE_CONFIGURATION_OTHERS_TOOLTIP, "539",
                                    new SettingsViewModel(new SettingModifyHelper()))
                             };

            // The order of this list is the menu order. The schedule module carries the counter
            // string in Info, which is null when there is nothing to count.
            return new List<Core.Gui.Model.Module>
                       {
                           new Core.Gui.Model.Module(Resources.MODULE_ANIMAL_DETAILS, Resources.MODULE_ANIMAL_DETAILS_TOOLTIP, ImagePath("animal.png"), animalDetails),
                           new Core.Gui.Model.Module(Resources.MODULE_ANIMAL_REGISTRY, Resources.MODULE_ANIMAL_REGISTRY_TOOLTIP, ImagePath("registry.png"), animalRegistry),
                           new Core.Gui.Model.Module(Resources.MODULE_CUSTOMERS, Resources.MODULE_CUSTOMERS_TOOLTIP, ImagePath("customers.png"), customers), 
                           new Core.Gui.Model.Module(Resources.MODULE_STATISTICS, Resources.MODULE_STATISTICS_TOOLTIP, ImagePath("charts.png"), statistics), 
                           new Core.Gui.Model.Module(Resources.MODULE_SCHEDULE, Resources.MODULE_SCHEDULE_TOOLTIP, ImagePath("schedule.png"), schedule) { Info = scheduleInfo }, 
                           new Core.Gui.Model.Module(null, null, null, null),
                           new Core.Gui.Model.Module(Resources.MODULE_CONFIGURATION, Resources.MODULE_CONFIGURATION_TOOLTIP, ImagePath("config.png"), config),
                       };
        }

        /// <summary>
        /// Returns the count as text, or null when it is zero or less; for example, 3 gives "3" and
        /// 0 gives null.
        /// </summary>
        private string ScheduleTaskCounter()
        {
            var scheduleService = ServiceLocator.GetService<IScheduleService>();
            var scheduleTaskCount = scheduleService.GetCurrentScheduleCount(Global.CompanyId);
            return scheduleTaskCount > 0 ? scheduleTaskCount.ToString() : null;
        }

        /// <summary>
        /// Builds a pack-style resource path inside the Shelter.Gui assembly; for example,
        /// "config.png" gives "/Shelter.Gui;component/View/Images/config.png".
        /// </summary>
        private string ImagePath(string image)
        {
            return "/Shelter.Gui;component/View/Images/" + image;
        }
    }
}
