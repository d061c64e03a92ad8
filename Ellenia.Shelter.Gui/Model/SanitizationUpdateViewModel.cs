/*
 * Edits one sanitization record in a dialog. The parameterless constructor prepares a blank record
 * dated now with no cleaning products ticked, while Show(item) reloads the full record by id and
 * ticks its stored products before opening. The bound properties read and write straight through
 * to Item. On save, the ticked product ids are joined into one string and the record goes to the
 * sanitization service with the current company and user name. Two commands, usable only in role
 * "611", open dictionary editors for boxes and cleaning products and refresh the shared lists
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.View;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Sanitizations;
using System.Threading;
using Ellenia.Shelter.Gui.Model.Config;
using Ellenia.Shelter.Services.Model.Config;


namespace Ellenia.Shelter.Gui.Model
{
    public class SanitizationUpdateViewModel : DialogModel<Sanitization>
    {
        private readonly ISanitizationService _sanitizationService;
        private readonly IConfigurationService _configService;

        /// <summary>
        /// The view is created here and handed to the base dialog; both services are resolved from
        /// the locator once per dialog instance.
        /// </summary>
        public SanitizationUpdateViewModel() : base(new SanitizationUpdateView())
        {
            _sanitizationService = ServiceLocator.GetService<ISanitizationService>();
            _configService = ServiceLocator.GetService<IConfigurationService>();
            CleaningProducts = new MultiCheckViewModel(Global.CleaningProducts.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), string.Empty);
                    
            Item = new Sanitization { Date = DateTime.Now };            

            // Both dictionary commands share the CanDefineDict check, so one role controls editing
            // boxes and cleaning products.
            DefineBoxesCommand = new DelegateCommand(OnDefineBoxes, () => CanDefineDict);
            DefineCleaningProductsCommand = new DelegateCommand(OnDefineCleaningProducts, () => CanDefineDict);
        }        
        
        /// <summary>
        /// Only item.Id is read from the list row; the editable record comes from the service, and
        /// the checklist is rebuilt from its stored CleaningProducts string. The auto-property
        /// raises no change notice, so both are set before the base Show() is called.
        /// </summary>
        public bool Show(SanitizationView item)
        {           
            Item = _sanitizationService.Get(item.Id);
            CleaningProducts = new MultiCheckViewModel(Global.CleaningProducts.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), Item.CleaningProducts);
            
            return Show();
        }                 

        protected override bool OnValidate(int page)
        {
            // A date later than now and a box id of zero or below are paired with these error
            // messages; the base check runs last and its result is returned.
            Validate(() => Date, (x) => x > DateTime.Now, "Data mie może być przyszła");
            Validate(() => IdBox, (x) => x <= 0, "Wybierz numer boksu");            
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // Company and product ids are written into Item only here, just before the service
            // call; with products 3 and 7 ticked the stored string is "3;7", and with none it is
            // empty. The same Update call is made for new and loaded records.
            Item.IdCompany = PrincipalHelper.Identity.Company.Id;
            Item.CleaningProducts = string.Join(";", CleaningProducts.SelectedItems.Select(x => x.Id));
            _sanitizationService.Update(Item, PrincipalHelper.Identity.Name);
            return base.OnSaving();
        }        

        public bool DisableNumberAndDate
        {
            // True for any principal not in role "610".
            get { return !Thread.CurrentPrincipal.IsInRole("610"); }
        }

        public bool CanDefineDict
        {
            get { return Thread.CurrentPrincipal.IsInRole("611"); }
        }

        public DateTime Date
        {
            get { return Item.Date; }
            set
            {
                Item.Date = value;
                OnPropertyChanged(() => Date);
            }
        }

        /// <summary>
        /// Reads the shared Global list on every get, so after Global.ResetBoxes the change notice
        /// in OnDefineBoxes makes bindings pick up the refreshed list.
        /// </summary>
        public IList<Box> Boxes
        {
            get { return Global.Boxes; }
        }       

        public int IdBox
        {
            get { return Item.IdBox; }
            set
            {
                Item.IdBox = value;                                
                OnPropertyChanged(() => IdBox);
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; code that replaces it while the dialog
        /// is open must raise OnPropertyChanged itself, as OnDefineCleaningProducts does.
        /// </summary>
        public MultiCheckViewModel CleaningProducts { get; set; }

        public IList<Core.Services.Model.User> Users
        {
            get { return Global.Users; }
        }

        public int IdUser
        {
            get { return Item.IdUser; }
            set
            {
                Item.IdUser = value;
                OnPropertyChanged(() => IdUser);
            }
        }

        public string Remarks
        {
            get { return Item.Remarks; }
            set
            {
                Item.Remarks = value;
                OnPropertyChanged(() => Remarks);
            }
        }

        public DelegateCommand DefineBoxesCommand { get; set; }
        /// <summary>
        /// The box editor gets three callbacks scoped to Global.CompanyId: load the boxes, ask
        /// whether one may be deleted, and save the edited list under the current user name. Only
        /// when its Show returns true is the cache reset and Boxes re-announced.
        /// </summary>
        private void OnDefineBoxes()
        {
            var model = new BoxUpdateViewModel(() => _configService.GetBoxes(Global.CompanyId), item => _configService.CanDeleteBox(Global.CompanyId, item.Id), items => _configService.UpdateBoxes(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (model.Show())
            {
                Global.ResetBoxes();
                OnPropertyChanged(() => Boxes);
            }
        }

        public DelegateCommand DefineCleaningProductsCommand { get; set; }
        /// <summary>
        /// Same three-callback pattern as OnDefineBoxes, using the generic dictionary editor for
        /// CleaningProduct items.
        /// </summary>
        private void OnDefineCleaningProducts()
        {
            var model = new DictionaryUpdateViewModel<CleaningProduct>("Definiuj słownik środków czystości", "Pozycje słownika środków czystości", () => _configService.GetCleaningProducts(Global.CompanyId), item => _configService.CanDeleteCleaningProduct(Global.CompanyId, item.Id), items => _configService.UpdateCleaningProducts(Global.CompanyId, PrincipalHelper.Identity.Name, items));
            if (model.Show())
            {
                Global.ResetCleaningProducts();
                // After the product list changes, the checklist is rebuilt from the refreshed
                // cache; the products ticked before and still in it stay ticked.
                CleaningProducts = new MultiCheckViewModel(Global.CleaningProducts.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), string.Join(";", CleaningProducts.SelectedItems.Select(x => x.Id)));
                OnPropertyChanged(() => CleaningProducts);
            }
        }
    }
}
