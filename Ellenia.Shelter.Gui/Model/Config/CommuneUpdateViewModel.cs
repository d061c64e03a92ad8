/*
 * Edits the list of communes through three delegates supplied by the caller. The first loads the
 * communes when the dialog initializes, the second decides whether a commune may be deleted, and
 * the third receives the edited list on save. Each commune is wrapped in a CommuneView so the view
 * can show its customer's name and address. The customer is chosen in a
 * CommuneSetCustomerViewModel dialog and pushed back through SetCustomer.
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

public class CommuneUpdateViewModel : DialogModel
{
    private Func<IList<Commune>> _loadAction;
    private Func<Commune, bool> _canDeleteAction;
    private Action<IList<Commune>> _saveAction;

    public CommuneUpdateViewModel(Func<IList<Commune>> loadAction, Func<Commune, bool> canDeleteAction, Action<IList<Commune>> saveAction)
        : base(new CommuneUpdateView())
    {
        _loadAction = loadAction;
        _canDeleteAction = canDeleteAction;
        _saveAction = saveAction;

        AddItemCommand = new DelegateCommand(OnAddItem);
        DeleteItemCommand = new DelegateCommand<CommuneView>(OnDeleteItem);
        SetCustomerCommand = new DelegateCommand<CommuneView>(OnSetCustomer);
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();

        IEnumerable<CommuneView> communes = _loadAction().Select(x => new CommuneView(x));
        Items = new ObservableCollection<CommuneView>(communes);
    }

    /// <summary>
    /// Validation fails while any commune lacks a short name or has no customer, so a newly added
    /// commune needs both before it can be saved.
    /// </summary>
    protected override bool OnValidate(int page)
    {
        Validate(() => Items,
            x => x.Any(y => string.IsNullOrWhiteSpace(y.Commune.ShortName)), "Wprowadź symbol gminy");

        Validate(() => Items,
            x => x.Any(y => y.Commune.Customer == null), "Wybierz lub wprowadź dane gminy");
        
        return base.OnValidate(page);
    }

    protected override bool OnSaving()
    {
        // Unwraps the views so the save delegate receives the Commune objects in display order.
        _saveAction(Items.Select(x => x.Commune).ToList());

        return base.OnSaving();
    }

    public ObservableCollection<CommuneView> Items { get; set; }

    public ICommand AddItemCommand { get; set; }

    public ICommand DeleteItemCommand { get; set; }

    private void OnAddItem()
    {
        Items.Add(new CommuneView(new Commune()));
    }

    private void OnDeleteItem(CommuneView item)
    {
        if (item == null)
            return;

        if (!_canDeleteAction(item.Commune))
        {
            MessageBox.ShowMessage("Wybrana pozycja słownika jest używana i nie może być usunięta!");
            return;
        }

        Items.Remove(item);
    }

    public ICommand SetCustomerCommand { get; set; }

    private void OnSetCustomer(CommuneView item)
    {
        var model = new CommuneSetCustomerViewModel();
        model.CustomerData.Customer = item.Commune.Customer;

        // If the dialog returns false, the commune keeps its old customer.
        if (!model.Show())
            return;

        item.SetCustomer(model.CustomerData.Customer);
    }
}

public class CommuneView : ViewModel
{
    public CommuneView(Commune commune)
    {
        Commune = commune;
    }

    public Commune Commune { get; set; }

    /// <summary>
    /// CommuneName and CommuneAddress are computed from the customer and do not refresh by
    /// themselves, so both are announced here.
    /// </summary>
    public void SetCustomer(Core.Services.Model.Customers.Customer customer)
    {
        Commune.Customer = customer;

        OnPropertyChanged(() => CommuneName);
        OnPropertyChanged(() => CommuneAddress);
    }

    /// <summary>
    /// Null when the commune or its customer is null.
    /// </summary>
    public string CommuneName
    {
        get
        {
            return Commune?.Customer?.Name;
        }
    }

    public string CommuneAddress
    {
        get
        {
            return Commune?.Customer?.Address.FullAddress;
        }
    }
}
