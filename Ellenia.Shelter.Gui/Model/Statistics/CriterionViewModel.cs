/*
 * Base for one filter field of a statistics form. It holds the caption shown to the user, the
 * property name the criterion targets, and whether a value is required; subclasses build the
 * criterion from their own input.
 */
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Statistics;
using Criterion = Ellenia.Core.Services.Model.Criteria.ICriterion;

namespace Ellenia.Shelter.Gui.Model.Statistics
{
    public abstract class CriterionViewModel : ViewModel
    {
        public CriterionViewModel(string caption, string property, bool required = false)
        {
            Caption = caption;
            Property = property;
            Required = required;
        }

        public string Caption { get; private set; }

        public string Property { get; private set; }

        public bool Required { get; set; }

        public abstract Criterion Criterion { get; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
