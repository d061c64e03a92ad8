/*
 * Edits a sale scheme through a SaleSchemeUpdateView, adding a non-blank number-prefix check ahead
 * of the shared scheme validation and leaving saving to the base class.
 */
using System.Linq.Expressions;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class SaleSchemeUpdateViewModel : SchemeUpdateViewModel<SaleScheme>
    {
        public SaleSchemeUpdateViewModel(SaleScheme item)
            : base(item, new SaleSchemeUpdateView())
        {
        }

        protected override bool OnValidate(int page)
        {
            // Null, empty and whitespace-only prefixes all match this predicate and get the
            // message attached.
            Validate(() => NumberPrefix, x => string.IsNullOrWhiteSpace(x), "Prefiks numeru nie może być pusty");

            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            return base.OnSaving();
        }
    }
}
