/*
 * Shelter version of the company module. It adds a volunteers page to the core company pages,
 * merges that page's commands into its own, and refreshes only the page that is currently
 * selected. The action handed to the base calls both Global.ResetUsers and Global.ResetVolunteers.
 */
using System;
using System.Collections.Generic;

using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Security;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Services.Model;

namespace Ellenia.Shelter.Gui.Model
{
    public class ShelterViewModel : CompanyViewModel
    {
        //***************************************************************
        public ShelterViewModel(IList<Permission> allPermissions, Action currUserModified, Func<CoreSettings> getSettings)
            : base(allPermissions, currUserModified, () =>  {
                // Both resets run together each time the base invokes this action.
                Global.ResetUsers();
                Global.ResetVolunteers();
            }, getSettings)
        {
            // The volunteers page receives this instance as its parent.
            VolunteersViewModel = new VolunteersViewModel(this);
        }

        //***************************************************************
        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            // The volunteers page's commands are appended after the base commands in the same
            // list, so both sets appear together.
            var commands = base.BuildCommands(mcBuilder);
            foreach (var command in VolunteersViewModel.Commands)
            {
                commands.Add(command);
            }

            return commands;
        }

        //***************************************************************
        protected override void RefreshDetails()
        {
            // Only the page at SelectedPage is refreshed: 0 is users, 1 is points and 2 is
            // volunteers. Any other index refreshes nothing.
            switch (SelectedPage)
            {
                case 0:
                    CompanyUsersViewModel.Refresh();
                    break;
                case 1:
                    CompanyPointsViewModel.Refresh();
                    break;
                case 2:
                    VolunteersViewModel.Refresh();
                    break;
            }
        }

        //***************************************************************
        public VolunteersViewModel VolunteersViewModel { get; set; }
    }
}
