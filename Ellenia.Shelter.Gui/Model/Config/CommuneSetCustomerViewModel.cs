/*
 * Dialog hosting a CustomerDataViewModel; CommuneUpdateViewModel fills its Customer before showing
 * it and reads the chosen customer back afterwards.
 */
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Gui.Model.Common;
using Ellenia.Shelter.Gui.View.Config;

namespace Ellenia.Shelter.Gui.Model.Config;

public class CommuneSetCustomerViewModel : DialogModel
{
    public CommuneSetCustomerViewModel() 
        : base(new CommuneSetCustomerView())
    {
        CustomerData = new CustomerDataViewModel(true, true, true);
    }

    public CustomerDataViewModel CustomerData { get; set; }
}
