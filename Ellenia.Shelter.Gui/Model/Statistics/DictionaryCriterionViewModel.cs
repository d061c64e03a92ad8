/*
 * A filter field that picks one integer key from a key-to-label dictionary and turns it into a
 * criterion through a callback. The second constructor supplies a default callback that yields an
 * equality criterion, or no criterion when the key equals the chosen empty value. An optional
 * callback is told about each value change before the change is stored.
 */
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using System;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Shelter.Gui.Model.Statistics
{
    public class DictionaryCriterionViewModel : CriterionViewModel
    {
        private readonly Func<string, int, Ellenia.Core.Services.Model.Criteria.ICriterion> _action;
        private readonly Action<int> _onChanged;
        private IDictionary<int, string> _values;

        private int _value;

        public DictionaryCriterionViewModel(string caption, string property, IDictionary<int, string> values, Func<string, int, ICriterion> action, bool required = false, Action<int> onChanged = null)
            : base(caption, property, required)
        {
            _action = action;
            _onChanged = onChanged;
            Values = values;           
            // This overload always starts with -1 as the empty value; the other overload sets
            // Empty and the starting value afterwards.
            Empty = -1;
            Value = -1;
        }

        public DictionaryCriterionViewModel(string caption, string property, IDictionary<int, string> values, int empty = -1, bool required = false, Action<int> onChanged = null)
         : this (caption, property, values, (p, v) => (v != empty) ? Ellenia.Core.Services.Model.Criteria.Expression.Eq(p, v) : null, required, onChanged)
        {
            Empty = empty;
            // Written to the field directly, so neither the change callback nor property
            // notification fires for this starting value.
            _value = empty;
        }

        public IDictionary<int, string> Values
        {
            get { return _values; }
            set { SetProperty(ref _values, value, () => Values); }
        }

        public int Empty { get; set; }

        public int Value
        {
            get { return _value; }
            set
            {
                // The callback runs only when the value actually differs, and it runs before
                // SetProperty stores the value, so inside the callback Value still returns the old
                // one.
                if (_value != value && _onChanged != null) _onChanged.Invoke(value);
                SetProperty(ref _value, value, () => Value);
            }
        }

        public override Ellenia.Core.Services.Model.Criteria.ICriterion Criterion
        {
            get { return _action.Invoke(Property, Value); }
        }

        public override string ToString()
        {
            // Renders as the caption followed by the label; for example, caption Size with key 2
            // mapped to large gives Size large. The empty key gives an empty string, and a key
            // missing from Values yields the default pair, whose label is null.
            return (Value == Empty) ? string.Empty : "{0} {1}".FormatEx(Caption, Values.FirstOrDefault(x => x.Key == Value).Value);
        }
    }
}
