/*
 * Backs a dialog that edits the vaccine list as an in-memory collection and persists it only
 * through the save delegate. The constructor stores the three delegates it is given. OnInitialize
 * fills Items from the load delegate, and the add and delete commands change only that collection.
 * OnValidate checks the symbols, and OnSaving hands a copy of the list to the save delegate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class VaccineUpdateViewModel : DialogModel
    {
        private Func<IList<Vaccine>> _loadAction;

        private Func<Vaccine, bool> _canDeleteAction;

        private Action<IList<Vaccine>> _saveAction;

		public VaccineUpdateViewModel(
            Func<IList<Vaccine>> loadAction,
            Func<Vaccine, bool> canDeleteAction,
            Action<IList<Vaccine>> saveAction)
            : base(new VaccineUpdateView())
        {
            this._loadAction = loadAction;
            this._canDeleteAction = canDeleteAction;
            this._saveAction = saveAction;

            AddItemCommand = new DelegateCommand(OnAddItem);
            DeleteItemCommand = new DelegateCommand<Vaccine>(OnDeleteItem);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Items becomes a new collection built from the loader's list, so adding or removing
            // rows does not alter the list the loader returned.
            var items = _loadAction();
            this.Items = new ObservableCollection<Vaccine>(items);
        }

        protected override bool OnValidate(int page)
        {
            // This predicate is true when any item's Symbol is null, empty or whitespace.
            this.Validate(() => this.Items, x => x.Any(y => string.IsNullOrWhiteSpace(y.Symbol)),
                "Wprowadź wymagane dane. Symbol nie może być pusty.");
            // Grouping by Symbol gives one group per distinct value, so a duplicate makes the
            // counts differ. For example, symbols A, B, A give 2 groups for 3 items, and the
            // predicate is true. The comparison is case-sensitive, so A and a count as distinct.
            this.Validate(() => this.Items, x => !(x.GroupBy(y => y.Symbol).Count() == this.Items.Count()),
                "Symbole szczepionek muszą być unikalne (nie mogą się powtarzać).");

            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // ToList passes a new list, so later edits to Items do not change what the save
            // delegate received.
            _saveAction(this.Items.ToList());
            return base.OnSaving();
        }

        public ObservableCollection<Vaccine> Items { get; set; }

        public ICommand AddItemCommand { get; set; }

        public ICommand DeleteItemCommand { get; set; }

        private void OnAddItem()
        {
            this.Items.Add(new Vaccine());
        }

        /// <summary>
        /// A null item is ignored. An entry the can-delete delegate rejects stays in the list and a
        /// message is shown. A removal affects only Items until the dialog saves.
        /// </summary>
        private void OnDeleteItem(Vaccine item)
        {
            if (item != null)
            {
                if (!_canDeleteAction(item))
                {
                    MessageBox.ShowMessage("Wybrana pozycja słownika jest używana i nie może być usunięta!");
                    return;
                }

                this.Items.Remove(item);
            }
        }
    }
}
