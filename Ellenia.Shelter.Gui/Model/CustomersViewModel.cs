/*
 * Builds the shelter's customers module on the core customers view model and fills its Details
 * list with three detail pages. The animals and notifications pages get this instance so they can
 * read its selection.
 */
using System.Collections.Generic;

using Ellenia.Core.Gui.Model;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model
{
    public class CustomersViewModel : Core.Gui.Model.CustomersViewModel
    {
        //***************************************************************
        public CustomersViewModel()
            : base(false, () => Global.Settings)
        {
            // The list keeps the order the pages are added in: animals, then notifications, then
            // customer details.
            Details = new List<ICustomerDetailsViewModel>()
            {
                new CustomerAnimalsViewModel(this),
                new CustomerNotificationsViewModel(this),
                new CustomerDetailsViewModel()
            };
        }
    }
}
