/*
 * Holds the filter fields for the register of animals that have left the shelter and turns them
 * into query criteria. The GUI binds to the properties, each setter raising change notification
 * through SetProperty, and to the list properties, which supply the choices with an empty entry
 * added by WithEmpty. BuildCriterions starts from the base class criteria and adds one criterion,
 * or a small group of them, for each field that holds a value. For each of these it also appends a
 * readable label and value to CriterionDescription. ClearCriterions returns every field to its
 * unset value.
 */
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ellenia.Shelter.Gui.Model
{
    /// <summary>
    /// A value of 0, null or an empty string in a filter field means that field adds no criterion.
    /// </summary>
    public class AnimalsOutFilterModel : PointFilterModel
    {
        /// <summary>
        /// The preference choices come from Global.Preferences, with each id and description turned
        /// into a tuple that uses the description twice.
        /// </summary>
        public AnimalsOutFilterModel()
        {
            Preferences = new MultiCheckViewModel(Global.Preferences.Select(x => new System.Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), string.Empty);
        }

        private int _tabIndex;
        public int TabIndex { get { return _tabIndex; } set { SetProperty(ref _tabIndex, value, () => TabIndex); } }

        private string _identifier;
        public string Identifier { get { return _identifier; } set { SetProperty(ref _identifier, value, () => Identifier); } }

        /// <summary>
        /// Each call builds a fresh list from Global.Kinds through WithEmpty, so the empty choice
        /// comes first in what the GUI receives.
        /// </summary>
        public IList<Kind> Kinds { get { return Global.Kinds.WithEmpty(); } }
        private Kind _kind;
        /// <summary>
        /// Setting a kind always clears Race, even when the same kind is set again, because the
        /// chosen race is looked up among that kind's Races.
        /// </summary>
        public Kind Kind { get { return _kind; } set { SetProperty(ref _kind, value, () => Kind); Race = 0; } }

        private int _race;
        public int Race { get { return _race; } set { SetProperty(ref _race, value, () => Race); } }

        public IDictionary<int, string> Ages { get { return Global.Ages.WithEmpty(); } }
        private int _age;
        public int Age { get { return _age; } set { SetProperty(ref _age, value, () => Age); } }

        public IDictionary<int, string> Sexes { get { return Global.Sexes.WithEmpty(); } }
        private int _sex;
        public int Sex { get { return _sex; } set { SetProperty(ref _sex, value, () => Sex); } }

        public IList<Size> Sizes { get { return Global.Sizes.WithEmpty(); } }
        private int _size;
        public int Size { get { return _size; } set { SetProperty(ref _size, value, () => Size); } }

        public IList<Colour> Colours { get { return Global.Colours.WithEmpty(); } }
        private int _colour;
        public int Colour { get { return _colour; } set { SetProperty(ref _colour, value, () => Colour); } }

        public MultiCheckViewModel Preferences { get; set; }

        private string _description;
        public string Description { get { return _description; } set { SetProperty(ref _description, value, () => Description); } }

        private string _outPerson;
        public string OutPerson { get { return _outPerson; } set { SetProperty(ref _outPerson, value, () => OutPerson); } }

        public IList<User> Users { get { return Global.Users.WithEmpty(); } }
        private string _registerBy;
        public string RegisterBy { get { return _registerBy; } set { SetProperty(ref _registerBy, value, () => RegisterBy); } }

        private int _periodType;
        public int PeriodType { get { return _periodType; } set { SetProperty(ref _periodType, value, () => PeriodType); } }
        /// <summary>
        /// Period type 0 filters on OutputDate and any other value filters on InspectionDate;
        /// BuildCriterions makes that choice.
        /// </summary>
        public IDictionary<int, string> PeriodTypes { get { return new Dictionary<int, string> { { 0, "Data wydania" }, { 1, "Data kontroli" } }; } }

        private DateTime? _fromDate;
        public DateTime? FromDate { get { return _fromDate; } set { SetProperty(ref _fromDate, value, () => FromDate); } }

        private DateTime? _toDate;
        public DateTime? ToDate { get { return _toDate; } set { SetProperty(ref _toDate, value, () => ToDate); } }

        private int _outputType;
        public int OutputType { get { return _outputType; } set { SetProperty(ref _outputType, value, () => OutputType); } }
        public IList<OutputType> OutputTypes { get { return Global.OutputTypes.WithEmpty(); } }

        private string _remarks;
        public string Remarks { get { return _remarks; } set { SetProperty(ref _remarks, value, () => Remarks); } }

        private int _inspectionType;
        public int InspectionType { get { return _inspectionType; } set { SetProperty(ref _inspectionType, value, () => InspectionType); } }
        public IDictionary<int, string> InspectionTypes { get { return Global.InspectionTypes.WithEmpty(); } }

        private int _inspectionResult;
        public int InspectionResult { get { return _inspectionResult; } set { SetProperty(ref _inspectionResult, value, () => InspectionResult); } }
        /// <summary>
        /// Key 0 has an empty label, which matches the rule that a result of 0 adds no filter.
        /// </summary>
        public IDictionary<int, string> InspectionResults { get { return new Dictionary<int, string> { { 0, "" }, { 1, "nie przeprowadzono" }, { 2, "wynik pozytywny" }, { 3, "wynik negatywny" } }; } }

        public IList<Region> Regions { get { return Global.Regions.WithEmpty(); } }
        private int _region;
        public int Region { get { return _region; } set { SetProperty(ref _region, value, () => Region); } }

        public IList<Commune> Communes { get { return Global.Communes.WithEmpty(); } }
        private int _commune;
        public int Commune { get { return _commune; } set { SetProperty(ref _commune, value, () => Commune); } }
        /// <summary>
        /// Criteria are added on top of the base list in a fixed order, and the description grows
        /// in that same order, each part starting with two spaces.
        /// </summary>
        public override System.Collections.Generic.IList<Core.Services.Model.Criteria.ICriterion> BuildCriterions()
        {
            var crits = base.BuildCriterions();

            if (!string.IsNullOrEmpty(Identifier))
            {
                // One identifier is matched four ways, joined by Or: a multi-like on Name, an
                // exact ChipNo, an exact InputNo, or a like on OutputNo, the last two using
                // Number.Parse of the same text.
                crits.Add(Expression.Or(Expression.MultiLike("Name", Identifier), Expression.Or(Expression.Eq("ChipNo", Identifier), Expression.Or(Expression.Eq("InputNo", Number.Parse(Identifier)), Expression.Like("OutputNo", Number.Parse(Identifier))))));
                CriterionDescription += "  Id: " + Identifier;
            }

            if (Kind != null && Kind.Id > 0)
            {
                crits.Add(Expression.Eq("IdKind", Kind.Id));
                CriterionDescription += "  Gatunek: " + Kind.Description;
                // A race filter is used only when a kind with a positive id is also chosen.
                if (Race > 0)
                {
                    crits.Add(Expression.Eq("IdRace", Race));
                    CriterionDescription += "  Rodzaj: " + Kind.Races.FirstOrDefault(x => x.Id == Race)?.Description;
                }
            }

            if (Age > 0)
            {
                // The chosen age key is an upper bound in months, and the next lower key is the
                // lower bound. For example, with age keys 6 and 12 and Age 12, ageFrom is 6, so
                // the date of birth must lie between 12 and 6 months before today. Math.Max keeps
                // the lower bound at zero or above.
                var ageFrom = Math.Max(0, Ages.Where(x => x.Key < Age).Max(x => x.Key));
                crits.Add(Expression.Le("OutputDateOfBirth", DateTime.Today.AddMonths(-ageFrom)));
                crits.Add(Expression.Ge("OutputDateOfBirth", DateTime.Today.AddMonths(-Age)));
                // The label is read straight from the dictionary by key, so Age must be one of the
                // keys in Ages.
                CriterionDescription += "  Wiek: " + Ages[Age];
            }

            if (Sex > 0)
            {
                crits.Add(Expression.Eq("Sex", Sex));
                CriterionDescription += "  Płeć: " + Sexes[Sex];
            }

            if (Size > 0)
            {
                crits.Add(Expression.Eq("IdSize", Size));
                CriterionDescription += "  Rozmiar: " + Sizes.FirstOrDefault(x => x.Id == Size)?.Description;
            }

            if (Region > 0)
            {
                crits.Add(Expression.Eq("IdRegion", Region));
                CriterionDescription += "  Region: " + Regions.FirstOrDefault(x => x.Id == Region)?.Description;
            }

            if (Commune > 0)
            {
                crits.Add(Expression.Eq("IdCommune", Commune));
                CriterionDescription += "  Gmina: " + Communes.FirstOrDefault(x => x.Id == Commune)?.ShortName;
            }

            if (Colour > 0)
            {
                crits.Add(Expression.Eq("IdColour", Colour));
                CriterionDescription += "  Umaszczenie: " + Colours.FirstOrDefault(x => x.Id == Colour)?.Description;

            }
            // Each selected preference id is wrapped in semicolons and the pieces are joined with
            // a bar. For example, ids 2 and 5 give ";2;|;5;", so an id is matched only as a whole
            // field between delimiters.
            if (Preferences.SelectedItems.Any())
            {
                crits.Add(Expression.MultiLike("Preferences", String.Join("|", Preferences.SelectedItems.Select(x => String.Format(";{0};", x.Id)))));
                CriterionDescription += "  Preferencje: " + String.Join(", ", Preferences.SelectedItems.Select(x => x.Description));
            }
            if (!string.IsNullOrEmpty(Description))
            {
                crits.Add(Expression.MultiLike("Description", Description));
                CriterionDescription += "  Opis: " + Description;
            }

            if (!string.IsNullOrEmpty(OutPerson))
            {
                crits.Add(Expression.MultiLike("Customer", OutPerson));
                CriterionDescription += "  Przyprowadził: " + OutPerson;
            }

            // The user chosen from the list, as the other registries filter it; 0 is "all".
            if (!string.IsNullOrEmpty(RegisterBy) && RegisterBy != "0")
            {
                // RegisterBy holds the user id as text, so it is parsed to int here, while the
                // label lookup compares against each user id's string form.
                crits.Add(Expression.Eq("OutputUser", int.Parse(RegisterBy)));
                CriterionDescription += "  Zarejestrował: " + Users.FirstOrDefault(x => x.Id.ToString() == RegisterBy)?.Name;
            }

            // Both date bounds use the one field chosen by PeriodType, so output and inspection
            // dates can't be filtered at the same time.
            var periodFieldName = PeriodType == 0 ? "OutputDate" : "InspectionDate";
            var periodTypeName = PeriodType == 0 ? "Wydano" : "Kontrola";

            if (FromDate.HasValue)
            {
                // Both bounds are inclusive. The nullable values are passed through as they are,
                // and only the description uses ToShortDateString.
                crits.Add(Expression.Ge(periodFieldName, FromDate));
                CriterionDescription += "  " + periodTypeName + " od: " + FromDate.Value.ToShortDateString();
            }

            if (ToDate.HasValue)
            {
                crits.Add(Expression.Le(periodFieldName, ToDate));
                CriterionDescription += "  " + periodTypeName + " do: " + ToDate.Value.ToShortDateString();
            }

            if (OutputType > 0)
            {
                crits.Add(Expression.Eq("IdOutputType", OutputType));
                CriterionDescription += "  Typ wydania: " + OutputTypes.FirstOrDefault(x => x.Id == OutputType)?.Description;
            }

            if (!string.IsNullOrEmpty(Remarks))
            {
                crits.Add(Expression.MultiLike("OutputRemarks", Remarks));
                CriterionDescription += "  Uwagi: " + Remarks;
            }

            if (InspectionType > 0)
            {
                crits.Add(Expression.Eq("InspectionType", InspectionType));
                // As with InspectionResults below, the label comes from a dictionary indexer, so
                // the stored type must be a key there.
                CriterionDescription += "  Rodzaj inspekcji: " + InspectionTypes[InspectionType];
            }

            if (InspectionResult > 0)
            {
                crits.Add(Expression.Eq("InspectionResult", InspectionResult));
                CriterionDescription += "  Wynik inspekcji: " + InspectionResults[InspectionResult];
            }
            return crits;
        }

        /// <summary>
        /// The base criteria are cleared first. Setting Kind to null already clears Race through
        /// its setter, and Race is then set to 0 again explicitly.
        /// </summary>
        public override void ClearCriterions()
        {
            base.ClearCriterions();
            Identifier = null;
            Kind = null;
            Race = 0;
            Age = 0;
            Sex = 0;
            Size = 0;
            Colour = 0;
            // The null-conditional guards against a missing selection list. The Preferences object
            // itself is kept, so the bound checklist stays the same instance.
            Preferences.SelectedItems?.Clear();
            Description = null;
            OutPerson = null;
            RegisterBy = null;
            PeriodType = 0;
            FromDate = null;
            ToDate = null;
            OutputType = 0;
            Remarks = null;
            InspectionType = 0;
            InspectionResult = 0;
            Region = 0;
            Commune = 0;
        }
    }
}
