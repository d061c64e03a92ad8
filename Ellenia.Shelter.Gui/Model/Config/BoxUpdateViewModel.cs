/*
 * Edits a company's list of boxes in a dialog. On initialize the load callback fills an observable
 * collection, and the add and delete commands change that collection in place. Validation checks
 * every row, and on save the save callback receives a plain list copy. Items is null until
 * OnInitialize runs, so the commands depend on the dialog having been initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using System.Collections.ObjectModel;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class BoxUpdateViewModel : DialogModel
    {
        private Func<IList<Box>> _loadAction;
        private Func<Box, bool> _canDeleteAction;
        private Action<IList<Box>> _saveAction;

        public BoxUpdateViewModel(Func<IList<Box>> loadAction, Func<Box, bool> canDeleteAction, Action<IList<Box>> saveAction)
            : base(new BoxUpdateView())
        {
            _loadAction = loadAction;
            _canDeleteAction = canDeleteAction;
            _saveAction = saveAction;
            AddItemCommand = new DelegateCommand(OnAddItem);
            DeleteItemCommand = new DelegateCommand<Box>(OnDeleteItem);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            var list = _loadAction();

            Items = new ObservableCollection<Box>(list);
        }

        protected override bool OnValidate(int page)
        {
            // Each predicate describes the failing case: one box with a blank or whitespace-only
            // sector or number fails the whole list.
            Validate(() => Items, x => x.Any(y => string.IsNullOrWhiteSpace(y.Sector) || string.IsNullOrWhiteSpace(y.Number)), "Wprowadź wymagane dane. Sektor i numer boksu nie może być pusty.");
            // Boxes are grouped by their sector and number pair, so a duplicate makes fewer groups
            // than rows. For example, rows A/1, A/1 and B/2 give two groups against three items.
            // String comparison is case-sensitive, so A/1 and a/1 count as different.
            Validate(() => Items, x => x.GroupBy(y => new { y.Sector, y.Number }).Count() != Items.Count(), "Sektory i numery boksów muszą być unikalne (nie mogą się powtarzać).");
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            _saveAction(Items.ToList());
            return base.OnSaving();
        }

        public ObservableCollection<Box> Items { get; set; }

        public System.Windows.Input.ICommand AddItemCommand { get; set; }

        public System.Windows.Input.ICommand DeleteItemCommand { get; set; }

        private void OnAddItem()
        {
            // New rows are tied to the current company; their other fields keep Box's defaults.
            Items.Add(new Box { IdCompany = Global.CompanyId });
        }

        private void OnDeleteItem(Box item)
        {
            if (item == null) return;
            // A box that the callback reports as in use stays in the list, and the user is told
            // why.
            if (!_canDeleteAction(item)) { MessageBox.ShowMessage("Wybrana pozycja słownika jest używana i nie może być usunięta!", false); return; }
            Items.Remove(item);
        }
    }
}
