/*
 * Edits the races of every kind in one dialog. The user picks a kind, edits its races in Items,
 * and all kinds are saved together. Items is a working copy, and ResetRaces writes it back into
 * the selected kind's Races, numbering the races by list order. ResetRaces runs before the
 * selected kind changes and again before saving, so edits to every visited kind reach Kinds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class RaceUpdateViewModel : DialogModel
    {
        private readonly IConfigurationService _configService;

        public RaceUpdateViewModel() : base(new RaceUpdateView())
        {
            // Items is created before SelectedKind is set, because that setter validates Items and
            // calls ResetRaces on it.
            _configService = ServiceLocator.GetService<IConfigurationService>();
            AddItemCommand = new DelegateCommand(OnAddItem);
            DeleteItemCommand = new DelegateCommand<Race>(OnDeleteItem);
            UpCommand = new DelegateCommand<Race>(OnUp);
            DownCommand = new DelegateCommand<Race>(OnDown);
            Items = new ObservableCollection<Race>();

            Kinds = _configService.GetKinds(Global.CompanyId);
            // This assignment goes through the setter, which fills Items from the first kind's
            // races. With no kinds, SelectedKind stays null and Items is an empty list.
            SelectedKind = Kinds.FirstOrDefault();
        }
        
        protected override bool OnValidate(int page)
        {
            // Validation fails when any race has a blank description. An empty list passes.
            Validate(() => Items, x => x.Any(y => string.IsNullOrWhiteSpace(y.Description)), "Wprowadź opis pozycji słownika");
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // This flushes the edits of the kind currently shown. Other kinds were flushed when
            // the user left them.
            ResetRaces();
            foreach (var kind in Kinds)
            {
                // Every loaded kind is sent to the service, not only the kinds that changed.
                _configService.UpdateKind(Global.CompanyId, PrincipalHelper.Identity.Name, kind);
            }
            return base.OnSaving();
        }

        private void ResetRaces()
        {
            var kind = SelectedKind;
            if (kind != null)
            {
                kind.Races.Clear();
                // Sequence starts at 1 and follows list order. For example, after the third race
                // is moved up, it gets sequence 2.
                int sequence = 1;
                foreach (var race in Items)
                {
                    race.Kind = kind;
                    race.Sequence = sequence++;
                    kind.Races.Add(race);
                }
            }
        }

        public IList<Kind> Kinds { get; set; }

        private Kind _selectedKind;
        public Kind SelectedKind
        {
            get { return _selectedKind; }
            set
            {
                // If the current list has a blank description, the change is refused and the old
                // kind stays selected. This keeps invalid edits from being dropped or copied into
                // another kind.
                if (OnValidate(0)) // reset races for previous selection
                {
                    ResetRaces();
                    SetProperty(ref _selectedKind, value, () => SelectedKind);
                    // A new collection is built from the kind's races, so edits don't touch Races
                    // until ResetRaces runs.
                    Items = value == null ? new ObservableCollection<Race>() : new ObservableCollection<Race>(value.Races);
                }
            }
        }


        private ObservableCollection<Race> _items;
        public ObservableCollection<Race> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value, () => Items); }
        }

        public ICommand AddItemCommand { get; set; }

        public ICommand DeleteItemCommand { get; set; }

        public ICommand UpCommand { get; set; }

        public ICommand DownCommand { get; set; }

        private void OnAddItem()
        {
            // This requires a selected kind. The new race starts with an empty description, so
            // switching kind or saving fails validation until it is filled in.
            var newItem = SelectedKind.NewRace("");
            Items.Add(newItem);
        }

        private void OnDeleteItem(Race item)
        {
            if (item != null)
            {
                // Only races the service reports as deletable are removed. The removal reaches the
                // kind at the next ResetRaces.
                if (!_configService.CanDeleteRace(Global.CompanyId, item.Id))
                {
                    MessageBox.ShowMessage("Wybrana pozycja słownika jest używana i nie może być usunięta!", false);
                    return;
                }
                Items.Remove(item);
            }
        }

        private void OnUp(Race item)
        {
            var idx = Items.IndexOf(item);
            // The first item cannot move up. An item not in the list gives -1 and is ignored.
            if (idx > 0)
            {
                Items.Remove(item);
                Items.Insert(idx - 1, item);
            }
        }

        private void OnDown(Race item)
        {
            var idx = Items.IndexOf(item);
            // The last item cannot move down. An item not in the list gives index -1 and is
            // ignored.
            if (idx >= 0 && idx < Items.Count - 1)
            {
                Items.Remove(item);
                Items.Insert(idx + 1, item);
            }
        }
    }
}
