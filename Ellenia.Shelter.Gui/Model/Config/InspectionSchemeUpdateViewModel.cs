/*
 * Edits an inspection scheme in a dialog on the shared scheme editing base. It adds only the rule
 * that the number prefix must not be empty or whitespace, and leaves saving to the base.
 */
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class InspectionSchemeUpdateViewModel : SchemeUpdateViewModel<InspectionScheme>
    {
        public InspectionSchemeUpdateViewModel(InspectionScheme item)
            : base(item, new InspectionSchemeUpdateView())
        {
        }

        protected override bool OnValidate(int page)
        {
            Validate(() => NumberPrefix, x => string.IsNullOrWhiteSpace(x), "Prefiks numeru nie może być pusty");
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            return base.OnSaving();
        }
    }
}
