/*
 * Edits an output scheme in a dialog on the shared scheme editing base, adding a number-prefix
 * check, the output-type choice and an inspection-required flag offered as a yes/no choice.
 * Whether the inspection choice is shown follows the selected output type, so changing the type
 * re-raises the dependent properties.
 */
using System.Linq;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class OutputSchemeUpdateViewModel : SchemeUpdateViewModel<OutputScheme>
    {
        public OutputSchemeUpdateViewModel(OutputScheme item)
            : base(item, new OutputSchemeUpdateView())
        {
        }

        protected override bool OnValidate(int page)
        {
            Validate(() => NumberPrefix, x=> string.IsNullOrWhiteSpace(x), "Prefiks numeru nie może być pusty");
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            return base.OnSaving();
        }

        public OutputType OutputType
        {
            // The match is by Id, so the view gets the instance from the OutputTypes list it binds
            // to. The result is null when none matches.
            get { return OutputTypes.FirstOrDefault(x => x.Id == Item.OutputType.Id); }
            set
            {
                Item.OutputType = value;
                OnPropertyChanged(() => OutputType);
                OnPropertyChanged(() => ShowInspection);
                OnPropertyChanged(() => Inspection);
            }
        }

        public bool ShowInspection { get { return Item.OutputType.HasCustomer; } }

        public int Inspection
        {
            // The flag maps to 1 when required and to 2 otherwise. On set, only 1 means required,
            // so 2 or any other value stores false.
            get { return Item.InspectionRequired ? 1 : 2; }
            set
            {
                Item.InspectionRequired = value == 1;
                OnPropertyChanged(() => Inspection);
            }
        }

        public System.Collections.Generic.IList<OutputType> OutputTypes
        {
            get { return Global.OutputTypes; }
        }

        public System.Collections.Generic.IDictionary<int, string> YesNo
        {
            get { return Global.YesNo; }
        }
     }
}
