/*
 * Works like DictionaryUpdateViewModel but opens an InputOutputTypeUpdateView by default and has
 * no sort by name. Delegates from the caller load the items at initialization, decide whether an
 * item may be deleted, and take the edited list on save. On save each item's Sequence is set from
 * its position, starting at 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config;

public class InputOutputTypeUpdateViewModel<T> : DialogModel where T : IDictionaryItem, new()
{
    private Func<IList<T>> _loadAction;
    private Func<T, bool> _canDeleteAction;
    private Action<IList<T>> _saveAction;

    public InputOutputTypeUpdateViewModel(string title, string subTitle, Func<IList<T>> loadAction, Func<T, bool> canDeleteAction, Action<IList<T>> saveAction)
        : this(title, subTitle, new InputOutputTypeUpdateView(), loadAction, canDeleteAction, saveAction)
    {
    }

    public InputOutputTypeUpdateViewModel(string title, string subTitle, System.Windows.Window view, Func<IList<T>> loadAction, Func<T, bool> canDeleteAction, Action<IList<T>> saveAction)
        : base(view)
    {
        Title = title;
        SubTitle = subTitle;
        _loadAction = loadAction;
        _canDeleteAction = canDeleteAction;
        _saveAction = saveAction;

        AddItemCommand = new DelegateCommand(OnAddItem);
        DeleteItemCommand = new DelegateCommand<T>(OnDeleteItem);
        UpCommand = new DelegateCommand<T>(OnUp);
        DownCommand = new DelegateCommand<T>(OnDown);
    }

    /// <summary>
    /// Loading happens here rather than in the constructor, so the load delegate runs when the
    /// dialog initializes.
    /// </summary>
    protected override void OnInitialize()
    {
        base.OnInitialize();

        IList<T> items = _loadAction();
        Items = new ObservableCollection<T>(items);
    }

    protected override bool OnValidate(int page)
    {
        // Any item with an empty or whitespace Description makes validation report this message.
        Validate(() => Items,
            x => x.Any(y => string.IsNullOrWhiteSpace(y.Description)), "Wprowadź opis pozycji słownika");

        return base.OnValidate(page);
    }

    protected override bool OnSaving()
    {
        // Sequence follows display order from 1, so the moves made with Up and Down are what gets
        // saved.
        int sequence = 1;
        foreach (var item in Items)
        {
            item.Sequence = sequence++;
        }

        _saveAction(Items.ToList());

        return base.OnSaving();
    }

    public string Title { get; private set; }

    public string SubTitle { get; private set; }

    public ObservableCollection<T> Items { get; set; }

    public ICommand AddItemCommand { get; set; }

    public ICommand DeleteItemCommand { get; set; }

    public ICommand UpCommand { get; set; }

    public ICommand DownCommand { get; set; }

    private void OnAddItem()
    {
        Items.Add(new T());
    }

    private void OnDeleteItem(T item)
    {
        if (item == null)
            return;

        // A used item is kept and the user is told so. Otherwise it leaves Items at once, and the
        // deletion reaches the save delegate as the item's absence from the list.
        if (!_canDeleteAction(item))
        {
            MessageBox.ShowMessage("Wybrana pozycja słownika jest używana i nie może być usunięta!");
            return;
        }

        Items.Remove(item);
    }

    /// <summary>
    /// The first item and an item not in the list (index -1) do not move; an item at index 2 goes
    /// to index 1.
    /// </summary>
    private void OnUp(T item)
    {
        int position = Items.IndexOf(item);
        if (position > 0)
        {
            Items.Remove(item);
            Items.Insert(position - 1, item);
        }
    }

    private void OnDown(T item)
    {
        int position = Items.IndexOf(item);
        // The last item and an item not in the list are left unchanged.
        if (position >= 0 && position < Items.Count - 1)
        {
            Items.Remove(item);
            Items.Insert(position + 1, item);
        }
    }
}
