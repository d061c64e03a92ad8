/*
 * Lists users that are active and of type 1 for the volunteers part of a CompanyViewModel, and
 * offers add, edit, delete and block commands. Items come from a virtualizing collection over the
 * user service's data loader, and RefreshItems applies the filter criteria to that collection.
 * Each command that changes data calls the parent's AnyUserModified and then reloads the list.
 * Command-state refreshes are passed on to the parent.
 */
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;

namespace Ellenia.Shelter.Gui.Model.Config
{
	public class VolunteersViewModel : ListViewModel<User>
    {
		private readonly IUserService _userService;

		private readonly CompanyViewModel _parentView;

		public VolunteersViewModel(CompanyViewModel parentView)
			: base()
		{
			// Both fields are set before Initialize is called, so anything reached from it through
			// this object finds them assigned.
			this._userService = ServiceLocator.GetService<IUserService>();
			this._parentView = parentView;
			this.Initialize();
		}

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			// Edit, delete and block can execute only when IsSelectedItem allows it, and all four
			// commands are tied to the parent's IsActive(2) check.
			return mcBuilder.AddNewCommand(new DelegateCommand(this.OnAddNewUser), Resources.CMD_VOLUNTEERS_ADD, Resources.CMD_VOLUNTEERS_ADD_TOOLTIP, "520", "add.png", Key.Insert, () => this._parentView.IsActive(2))
				.AddNewCommand(new DelegateCommand(this.OnEditUser, this.IsSelectedItem), Resources.CMD_VOLUNTEERS_EDIT, Resources.CMD_VOLUNTEERS_EDIT_TOOLTIP, "520", "edit.png", Key.Return, () => this._parentView.IsActive(2))
				.AddNewCommand(new DelegateCommand(this.OnDeleteUser, this.IsSelectedItem), Resources.CMD_VOLUNTEERS_DEL, Resources.CMD_VOLUNTEERS_DEL_TOOLTIP, "520", "delete.png", Key.Delete, () => this._parentView.IsActive(2))
				.AddNewCommand(new DelegateCommand(this.OnBlockUser, this.IsSelectedItem), Core.Gui.Properties.Resources.CMD_USERS_BLOCK, Core.Gui.Properties.Resources.CMD_USERS_BLOCK_TOOLTIP, "520", "lock.png", Key.F4, () => this._parentView.IsActive(2))
				.ToList();
		}

		public override void RefreshCommandsState()
		{
			base.RefreshCommandsState();

			// The null check lets this run even when no parent was given.
			if (this._parentView != null)
				this._parentView.RefreshCommandsState();
		}

		protected override IList<User> BuildItems()
		{
			return new VirtualizingCollection<User>(this._userService.GetDataLoader(typeof(User)), 100);
		}

		protected override void RefreshItems()
		{
			// The wait cursor lasts until the using block disposes it. The selection is cleared
			// before the filter is reapplied. The filter is applied only when Items is an
			// IVirtualizingCollection, and CountDesc is raised afterwards.
			using (new OverrideCursor(Cursors.Wait))
			{
				this.SelectedItem = null;
                var itemsSource = Items as IVirtualizingCollection<User>;
				if (itemsSource != null)
					itemsSource.Where(new List<ICriterion>() {
						Expression.Eq("IsActive", true),
						Expression.Eq("Type", 1)
					});
				this.OnPropertyChanged(() => this.CountDesc);
			}
		}

		public void Refresh()
		{
			this.RefreshItems();
			// Selects the first row once the list has been reloaded.
			this.SelectedIndex = 0;
		}

		public void OnAddNewUser()
		{
			var model = new VolunteerUpdateViewModel();
		    // Show is called with null here, while editing passes the selected Symbol. Only a true
		    // result notifies the parent and reloads the list.
		    if (model.Show(null))
		    {
		        this._parentView.AnyUserModified();
		        this.RefreshItems();
		    }
		}

		public void OnEditUser()
		{
		    var model = new VolunteerUpdateViewModel();
		    if (model.Show(this.SelectedItem.Symbol))
		    {
                this._parentView.AnyUserModified();
                this.RefreshItems();
            }
		}

		public void OnDeleteUser()
		{
			// Nothing changes unless the user confirms. The delete uses the current identity's
			// company id and name.
			bool result = MessageBox.ShowQuestion("Czy na pewno chcesz usunąć dane wybranego wolontariusza?");
			if (result == false)
				return;
			_userService.DeleteUser(SelectedItem.Id, PrincipalHelper.Identity.Company.Id, PrincipalHelper.Identity.Name);
		    this._parentView.AnyUserModified();
		    this.RefreshItems();
		}

		public void OnBlockUser()
		{
			bool result = MessageBox.ShowQuestion("Czy na pewno chcesz zablokować wybranego wolontariusza?");
			if (result == false)
				return;
			// Passing the negation of IsBlocked toggles the flag, so the same command unblocks a
			// volunteer who is already blocked.
			_userService.BlockUser(SelectedItem.Id, !SelectedItem.IsBlocked, PrincipalHelper.Identity.Company.Id, PrincipalHelper.Identity.Name);
		    this._parentView.AnyUserModified();
			this.RefreshItems();
		}
	}
}
