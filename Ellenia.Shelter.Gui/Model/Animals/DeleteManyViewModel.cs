/*
 * Backs a dialog that lists animal ids older than a chosen age threshold and deletes them one by
 * one. Setting OlderThan asks the events service for matching ids and reports their count on the
 * view. The Items setter then re-evaluates whether DeleteItemsCommand can run, so deletion is
 * enabled only while a non-empty list is loaded.
 */
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.View.Animals;
using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Services.Model;
using System.Windows;

namespace Ellenia.Shelter.Gui.Model.Animals
{
    internal class DeleteManyViewModel : DialogModel
    {
        private IEventsService _eventsService;
        public int _olderThan;

        public DeleteManyViewModel()
            : base(new DeleteManyView())
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();

            // The command must exist before OlderThan is set below, because that setter assigns
            // Items, and the Items setter calls RaiseCanExecuteCommand on it.
            DeleteItemsCommand = new DelegateCommand(OnDeleteItems, CanDeleteItems);

            OlderThan = 5;

            // The save button only closes the dialog and cancel is hidden; deleting is done
            // through DeleteItemsCommand.
            SaveText = "Zamknij";
            CancelVisible = false;
        }

        #region Properties

        public DelegateCommand DeleteItemsCommand { get; set; }

        bool CanDeleteItems()
        {
            return Items?.Count > 0;
        }

        void OnDeleteItems()
        {
            InProgress = true;

            if (Items != null)
            {
                int count = 0;

                foreach (var id in Items)
                {
                    _eventsService.DeleteAnimal(id, PrincipalHelper.Identity.Name);

                    (View as DeleteManyView).SetProgress(count++, $"Usunięto {count} pozycji");
                }

                // Clearing the list after the loop disables the command until a threshold is set
                // again.
                Items = null;
            }

            InProgress = false;
        }

        public int OlderThan
        {
            get { return _olderThan; }
            set
            {
                SetProperty(ref _olderThan, value, "");

                Items = _eventsService.GetItemsToDelete(OlderThan);

                (View as DeleteManyView).SetProgress(null, $"{Items?.Count } pozycji do usunięcia");
            }
        }

        IList<int> _items;
        public IList<int> Items
        {
            get { return _items; }
            set
            {
                SetProperty(ref _items, value, () => Items);

                DeleteItemsCommand.RaiseCanExecuteCommand();
            }
        }

        bool _inProgress;
        public bool InProgress
        {
            get { return _inProgress; }
            set
            {
                SetProperty(ref _inProgress, value, () => InProgress);
            }
        }

        public IDictionary<int, string> Options
        {
            get
            {
                // Keys are the values offered for OlderThan.
                return new Dictionary<int, string>()
                {
                    {5, "Starsze niż 5 lat" },
                    {4, "Starsze niż 4 lata" },
                    {3, "Starsze niż 3 lata" },
                    {2, "Starsze niż 2 lata" },
                    {1, "Starsze niż 1 rok" }
                };
            }
        }

        #endregion Properties
    }
}
