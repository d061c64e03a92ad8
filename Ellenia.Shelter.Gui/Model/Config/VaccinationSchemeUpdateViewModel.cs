/*
 * Edits a vaccination scheme: its number prefix, whether it is mandatory, and a multi-choice of
 * vaccines. The scheme stores its vaccines as a string of ids separated by semicolons. SetVaccines
 * turns that string into a MultiCheckViewModel over the global vaccine list, and OnSaving joins
 * the checked ids back into that form. Vaccine definitions can also be edited from here in a
 * nested dialog, after which the choice is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class VaccinationSchemeUpdateViewModel : SchemeUpdateViewModel<VaccinationScheme>
    {
        private readonly IConfigurationService _configService;

        public VaccinationSchemeUpdateViewModel(VaccinationScheme item)
            : base(item, new VaccinationSchemeUpdateView())
        {
            _configService = ServiceLocator.GetService<IConfigurationService>();
            SetVaccines(item.Vaccines);
            // The command is enabled only when the current principal is in role "611".
            DefineVaccinesCommand = new DelegateCommand(OnDefineVaccines, () => Thread.CurrentPrincipal.IsInRole("611"));
        } 

        protected override bool OnValidate(int page)
        {
            Validate(() => NumberPrefix, x => string.IsNullOrWhiteSpace(x), "Prefiks numeru nie może być pusty");
            // This check looks at the display text of the selection, not at the selected items
            // themselves.
            Validate(() => VaccinesDisplay, x => string.IsNullOrWhiteSpace(x), "Wybierz co najmniej jedną szczepionkę");
            return base.OnValidate(page);
        }

        protected override void OnInitialize()
        {
            // A Kind with only a description is placed first, ahead of the global kinds. Kinds is
            // built before the base initialization runs.
            Kinds = new Kind[] {new Kind() {Description = "<wszystkie>"}}.Concat(Global.Kinds).ToList();
            base.OnInitialize();
        }

        protected override bool OnSaving()
        {
            // An empty selection stores null rather than an empty string. For example, checked ids
            // 3 and 7 give "3;7".
            Item.Vaccines = (Vaccines.SelectedItems.Any()) ? string.Join(";", Vaccines.SelectedItems.Select(x => x.Id)) : null;
            return base.OnSaving();
        }


        public IList<Kind> Kinds { get; set; }

        public IDictionary<int, string> Mandatories
        {
            get { return new Dictionary<int, string>() { {0, "nieobowiązkowe"}, {1, "obowiązkowe"}}; }
        }

        public int Mandatory
        {
            // Only an IsRequired equal to false maps to 0. Any other value gives 1.
            get { return Item.IsRequired == false ? 0 : 1; }
            set
            {
                Item.IsRequired = value == 1;
                OnPropertyChanged(() => Mandatory);
            }
        }

        public MultiCheckViewModel Vaccines { get; set; }

        public string VaccinesDisplay { get { return Vaccines.Display; } }

        public DelegateCommand DefineVaccinesCommand { get; set; }

        private void OnDefineVaccines() 
        {
            var model = new VaccineUpdateViewModel(
                () => _configService.GetVaccines(Global.CompanyId), 
                item => _configService.CanDeleteVaccine(Global.CompanyId, item.Id), 
                items =>
                {
                    _configService.UpdateVaccines(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetVaccines();
                });
            if (model.Show())
            {
                // The choice is rebuilt from Item.Vaccines, which holds the selection as loaded or
                // last saved. Checks changed in this dialog but not yet saved are therefore
                // replaced.
                SetVaccines(Item.Vaccines);
            }
        }

        private void SetVaccines(string selected)
        {
            Vaccines = new MultiCheckViewModel(
                Global.Vaccines.Select(x => new Tuple<int, string, string>(x.Id, x.ToString(), x.Symbol)).ToList(), 
                selected);
            // Each rebuild creates a new instance with its own handler. Vaccines is then re-raised
            // so bindings switch to the new instance.
            Vaccines.SelectedItemsChanged += (sender, e) => OnPropertyChanged(() => VaccinesDisplay);
            OnPropertyChanged(() => Vaccines);
        }
    }
}
