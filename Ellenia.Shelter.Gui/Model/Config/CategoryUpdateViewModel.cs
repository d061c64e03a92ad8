/*
 * Lets the user edit, add, delete and reorder the categories of one store at a time, chosen from
 * the stores of Global.CompanyId. Items is the working list shown for SelectedStore. Switching
 * stores first validates that list and writes it back into the old store's Categories. Saving
 * writes the current list back the same way, then sends every store in Stores to
 * IStoreService.UpdateStore, so edits stay in the Store objects between switches and reach the
 * service on save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Stores;

namespace Ellenia.Shelter.Gui.Model.Config;

public class CategoryUpdateViewModel : DialogModel
{
    private readonly IStoreService _storeService;

    public CategoryUpdateViewModel()
        : base(new CategoryUpdateView())
    {
        _storeService = ServiceLocator.GetService<IStoreService>();

        AddItemCommand = new DelegateCommand(OnAddItem);
        DeleteItemCommand = new DelegateCommand<Category>(OnDeleteItem);
        UpCommand = new DelegateCommand<Category>(OnUp);
        DownCommand = new DelegateCommand<Category>(OnDown);

        // Items is created before SelectedStore is first set, because the setter validates Items.
        // On that first pass ResetCategories has no earlier store to write into.
        Items = new ObservableCollection<Category>();

        Stores = _storeService.GetStores(Global.CompanyId);
        SelectedStore = Stores.FirstOrDefault();
    }

    protected override bool OnValidate(int page)
    {
        Validate(() => Items,
            x => x.Any(y => string.IsNullOrWhiteSpace(y.Description)), "Wprowadź opis pozycji słownika");

        return base.OnValidate(page);
    }

    protected override bool OnSaving()
    {
        ResetCategories();

        foreach (Store store in Stores)
            _storeService.UpdateStore(Global.CompanyId, PrincipalHelper.Identity.Name, store);

        return base.OnSaving();
    }

    /// <summary>
    /// Rebuilds SelectedStore's Categories from Items in display order and numbers Sequence from 1,
    /// so three items become 1, 2 and 3, and a deleted item drops out of the store.
    /// </summary>
    private void ResetCategories()
    {
        Store store = SelectedStore;
        if (store != null)
        {
            store.Categories.Clear();
            int sequence = 1;
            foreach (Category category in Items)
            {
                category.Store = store;
                category.Sequence = sequence++;
                store.Categories.Add(category);
            }
        }
    }

    public IList<Store> Stores { get; set; }

    private Store _selectedStore;
    public Store SelectedStore
    {
        get { return _selectedStore; }
        set
        {
            // When validation fails the new store is ignored and the current one stays selected.
            // ResetCategories runs before SetProperty, so it still sees the old store and saves
            // its list. Items is then refilled from the new store, or left empty for null.
            if (OnValidate(0))
            {
                ResetCategories();
                SetProperty(ref _selectedStore, value, () => SelectedStore);
                Items = new ObservableCollection<Category>(value?.Categories ?? Enumerable.Empty<Category>());
            }
        }
    }

    private ObservableCollection<Category> _items;
    public ObservableCollection<Category> Items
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
        // With no store there is nothing to add a category to.
        if (SelectedStore == null)
            return;

        Category category = SelectedStore.NewCategory();
        Items.Add(category);
    }

    /// <summary>
    /// Removal changes only Items; the store's Categories lose the category at the next
    /// ResetCategories.
    /// </summary>
    private void OnDeleteItem(Category item)
    {
        if (item == null)
            return;

        if (!_storeService.CanDeleteCategory(Global.CompanyId, item.Id))
        {
            MessageBox.ShowMessage("Wybrana pozycja słownika jest używana i nie może być usunięta!");
            return;
        }

        Items.Remove(item);
    }

    private void OnUp(Category item)
    {
        int position = Items.IndexOf(item);
        if (position > 0)
        {
            Items.Remove(item);
            Items.Insert(position - 1, item);
        }
    }

    private void OnDown(Category item)
    {
        int position = Items.IndexOf(item);
        // The last item and a missing item (-1) are both left in place.
        if (position >= 0 && position < Items.Count - 1)
        {
            Items.Remove(item);
            Items.Insert(position + 1, item);
        }
    }
}
