/*
 * Holds the filter fields for the shelter's animal list and turns them into query criteria plus a
 * readable summary. Each field is a notifying property whose setter goes through SetProperty, and
 * each offers its choices from a Global list with an empty entry added. BuildCriterions first
 * takes the base criteria, then appends one criterion and one description segment for each field
 * that is set. Several choices are also filtered in memory against the shown lists.
 * ClearCriterions resets every field to its unset value. Kind and Race are linked: changing Kind
 * clears Race, and Race is only applied when a Kind is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using Box = Ellenia.Shelter.Services.Model.Config.Box;
using AnimalView = Ellenia.Shelter.Services.Model.Animals.AnimalView;

namespace Ellenia.Shelter.Gui.Model
{
    public class AnimalsFilterModel : PointFilterModel
    {
        /// <summary>
        /// Resolved once in the constructor. Used only when the report that matches animals without
        /// vaccinations is selected.
        /// </summary>
        private readonly IEventsService _eventsService;
        private int _tabIndex;
        private string _identifier;
        private Kind _kind;
        private int _race;
        private int _age;
        private int _sex;
        private int _size;
        private int _colour;
        private string _description;
        private string _inPerson;
        private int _registerBy;
        private int _periodType;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private int _inputType;
        private string _remarks;
        private int _mark;
        private int _region;
        private int _commune;
        private int _box;

        /// <summary>
        /// Both MultiCheckViewModel instances are built here. BuildCriterions and ClearCriterions
        /// dereference Preferences and Reports without a null check, so they must exist before
        /// either method runs.
        /// </summary>
        public AnimalsFilterModel()
        {
            _eventsService = Core.Services.Model.ServiceLocator.GetService<IEventsService>();
            // Each preference becomes an (Id, Description, Description) tuple, and the empty
            // string means nothing is pre-selected.
            Preferences = new MultiCheckViewModel(Global.Preferences.Select(x =>
                new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), string.Empty);
            SetReports(string.Empty);
        }

        public int TabIndex
        {
            get => _tabIndex;
            set => SetProperty(ref _tabIndex, value, () => TabIndex);
        }

        public string Identifier
        {
            get => _identifier;
            set => SetProperty(ref _identifier, value, () => Identifier);
        }

        public IList<Kind> Kinds => Global.Kinds.WithEmpty();

        /// <summary>
        /// The setter clears Race on every assignment, even when the same Kind is set again, so a
        /// race id chosen under one kind never outlives a change of kind.
        /// </summary>
        public Kind Kind
        {
            get => _kind;
            set
            {
                SetProperty(ref _kind, value, () => Kind);
                Race = 0;
            }
        }

        public int Race
        {
            get => _race;
            set => SetProperty(ref _race, value, () => Race);
        }

        public IDictionary<int, string> Ages => Global.Ages.WithEmpty();

        public int Age
        {
            get => _age;
            set => SetProperty(ref _age, value, () => Age);
        }

        public IDictionary<int, string> Sexes => Global.Sexes.WithEmpty();

        public int Sex
        {
            get => _sex;
            set => SetProperty(ref _sex, value, () => Sex);
        }

        public IList<Size> Sizes => Global.Sizes.WithEmpty();

        public int Size
        {
            get => _size;
            set => SetProperty(ref _size, value, () => Size);
        }

        public IList<Colour> Colours => Global.Colours.WithEmpty();

        public int Colour
        {
            get => _colour;
            set => SetProperty(ref _colour, value, () => Colour);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value, () => Description);
        }

        public MultiCheckViewModel Preferences { get; set; }

        public string InPerson
        {
            get => _inPerson;
            set => SetProperty(ref _inPerson, value, () => InPerson);
        }

        public IList<User> Users => Global.Users.WithEmpty();

        public int RegisterBy
        {
            get => _registerBy;
            set => SetProperty(ref _registerBy, value, () => RegisterBy);
        }

        public int PeriodType
        {
            get => _periodType;
            set => SetProperty(ref _periodType, value, () => PeriodType);
        }

        /// <summary>
        /// A new dictionary is created on each read. Keys 0 to 3 must stay in step with the switch
        /// in BuildCriterions, which maps each key to the date column the FromDate and ToDate
        /// bounds apply to.
        /// </summary>
        public IDictionary<int, string> PeriodTypes => new Dictionary<int, string>
        {
            {0, "Data przyjęcia"},
            {1, "Data kwarantanny"},
            {2, "Data kastracji/sterylizacji"},
            {3, "Data odrobaczania"}
        };

        public DateTime? FromDate
        {
            get => _fromDate;
            set => SetProperty(ref _fromDate, value, () => FromDate);
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set => SetProperty(ref _toDate, value, () => ToDate);
        }

        public int InputType
        {
            get => _inputType;
            set => SetProperty(ref _inputType, value, () => InputType);
        }

        public IList<InputType> InputTypes => Global.InputTypes.WithEmpty();

        public string Remarks
        {
            get => _remarks;
            set => SetProperty(ref _remarks, value, () => Remarks);
        }

        /// <summary>
        /// A new dictionary is created on each read. Positive keys select one mark value. -1 and -2
        /// are handled as special cases in BuildCriterions. Zero means no mark filter.
        /// </summary>
        public IDictionary<int, string> Marks => new Dictionary<int, string>
        {
            {0, ""},
            {-1, "Wszystkie niewyróżnione"},
            {-2, "Wszystkie wyróżnione"},
            {-3, "-"},
            {1, "Wyróżnienie 1"},
            {2, "Wyróżnienie 2"},
            {3, "Wyróżnienie 3"}
        };

        public int Mark
        {
            get => _mark;
            set => SetProperty(ref _mark, value, () => Mark);
        }

        public IList<Region> Regions => Global.Regions.WithEmpty();

        public int Region
        {
            get => _region;
            set => SetProperty(ref _region, value, () => Region);
        }

        public IList<Commune> Communes => Global.Communes.WithEmpty();

        public int Commune
        {
            get => _commune;
            set => SetProperty(ref _commune, value, () => Commune);
        }

        public IList<Box> Boxes => Global.Boxes.WithEmpty();

        public int Box
        {
            get => _box;
            set => SetProperty(ref _box, value, () => Box);
        }

        public MultiCheckViewModel Reports { get; set; }

        /// <summary>
        /// Rebuilds Reports from the fixed list of report ids 1 to 6 and replaces the previous
        /// instance. The ids argument is passed straight to MultiCheckViewModel as the initial
        /// selection. The ids here must match the cases of the report switch in BuildCriterions.
        /// </summary>
        public void SetReports(string ids)
        {
            var dict = new Dictionary<int, string>
            {
                {1, "Na kwarantannie"},
                {2, "Poza kwarantanną"},
                {3, "Bez szczepień obowiązkowych"},
                {4, "Niewysterylizowane"},
                {5, "Nieodrobaczone"},
                {6, "Bez zdjęcia"}
            };
            Reports = new MultiCheckViewModel(dict.Select(x =>
                new Tuple<int, string, string>(x.Key, x.Value, x.Value)).ToList(), ids);
        }

        /// <summary>
        /// Appends to the list returned by the base class, so point-level criteria come first. Each
        /// active filter adds both a criterion and a description segment that starts with two
        /// spaces. Filters are checked in a fixed order, which is also the order of the text in
        /// CriterionDescription.
        /// </summary>
        public override IList<ICriterion> BuildCriterions()
        {
            var criterions = base.BuildCriterions();
            if (!string.IsNullOrEmpty(Identifier))
            {
                // One identifier box searches three columns at once: the name by MultiLike, the
                // chip number by exact match, and the input number by Like against Number.Parse of
                // the same text.
                criterions.Add(Expression.Or(Expression.MultiLike(nameof(AnimalView.Name), Identifier),
                    Expression.Or(Expression.Eq(nameof(AnimalView.ChipNo), Identifier),
                        Expression.Like(nameof(AnimalView.InputNo), Number.Parse(Identifier)))));
                CriterionDescription += $"  Id: {Identifier}";
            }

            // A Kind with Id 0 or less counts as no choice, and Race is only applied inside this
            // branch. The race label is looked up in the chosen Kind's own Races, so an unknown
            // race id gives an empty label rather than an error.
            if (Kind != null && Kind.Id > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.IdKind), Kind.Id));
                CriterionDescription += $"  Gatunek: {Kind.Description}";
                if (Race > 0)
                {
                    criterions.Add(Expression.Eq(nameof(AnimalView.IdRace), Race));
                    CriterionDescription += $"  Rodzaj: {Kind.Races.FirstOrDefault(x => x.Id == Race)?.Description}";
                }
            }

            // Age is treated as a key of the Ages dictionary, in months, and the filter selects
            // the band between the next lower key and Age. For example, with keys 0, 3, 6 and 12
            // and Age 6, prev is 3. DateOfBirth must then lie between today minus 6 months and
            // today minus 3 months, both bounds inclusive.
            if (Age > 0)
            {
                // Enumerable.Max throws on an empty sequence, so Ages must hold a key smaller than
                // any selectable Age. Math.Max keeps prev from going below 0.
                var prev = Math.Max(0, Ages.Where(x => x.Key < Age).Max(x => x.Key));
                criterions.Add(Expression.Le(nameof(AnimalView.DateOfBirth), DateTime.Today.AddMonths(-prev)));
                criterions.Add(Expression.Ge(nameof(AnimalView.DateOfBirth), DateTime.Today.AddMonths(-Age)));
                // The indexer throws if Age is not a key of Ages, so Age must come from that
                // dictionary.
                CriterionDescription += $"  Wiek: {Ages[Age]}";
            }

            if (Sex > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.Sex), Sex));
                CriterionDescription += $"  Płeć: {Sexes[Sex]}";
            }

            if (Size > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.IdSize), Size));
                CriterionDescription += $"  Rozmiar: {Sizes.FirstOrDefault(x => x.Id == Size)?.Description}";
            }

            if (Colour > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.IdColour), Colour));
                CriterionDescription += $"  Umaszczenie: {Colours.FirstOrDefault(x => x.Id == Colour)?.Description}";
            }

            if (Preferences.SelectedItems.Any())
            {
                // Each selected id is wrapped in semicolons and the pieces are joined with a bar.
                // For example, ids 2 and 5 give ";2;|;5;", which is matched against the
                // Preferences column.
                criterions.Add(Expression.MultiLike(nameof(AnimalView.Preferences),
                    string.Join("|", Preferences.SelectedItems.Select(x => $";{x.Id};"))));
                CriterionDescription +=
                    $"  Preferencje: {string.Join(", ", Preferences.SelectedItems.Select(x => x.Description))}";
            }

            if (!string.IsNullOrEmpty(Description))
            {
                criterions.Add(Expression.MultiLike(nameof(AnimalView.Description), Description));
                CriterionDescription += $"  Opis: {Description}";
            }

            if (!string.IsNullOrEmpty(InPerson))
            {
                criterions.Add(Expression.MultiLike(nameof(AnimalView.Customer), InPerson));
                CriterionDescription += $"  Przyprowadził: {InPerson}";
            }

            if (RegisterBy > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.InputUser), RegisterBy));
                CriterionDescription += $"  Zarejestrował: {Users.FirstOrDefault(x => x.Id == RegisterBy)?.Name}";
            }

            // Any PeriodType outside 0 to 3 leaves periodName empty, and the date bounds below
            // would then target an empty property name.
            var periodName = "";
            var periodDescription = "";
            switch (PeriodType)
            {
                case 0:
                    periodName = nameof(AnimalView.InputDate);
                    periodDescription = "Przyjęto";
                    break;
                case 1:
                    periodName = nameof(AnimalView.Quarantine);
                    periodDescription = "Kwarantanna";
                    break;
                case 2:
                    periodName = nameof(AnimalView.Castration);
                    periodDescription = "Kastracja/sterylizacja";
                    break;
                case 3:
                    periodName = nameof(AnimalView.Deworming);
                    periodDescription = "Odrobaczanie";
                    break;
            }

            // The date bounds are inclusive (Ge and Le), and either one can be used without the
            // other.
            if (FromDate != null)
            {
                criterions.Add(Expression.Ge(periodName, FromDate));
                CriterionDescription += $"  {periodDescription} od: {FromDate?.ToShortDateString()}";
            }

            if (ToDate != null)
            {
                criterions.Add(Expression.Le(periodName, ToDate));
                CriterionDescription += $"  {periodDescription} do: {ToDate?.ToShortDateString()}";
            }

            if (InputType > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.IdInputType), InputType));
                CriterionDescription +=
                    $"  Typ przyjęcia: {InputTypes.FirstOrDefault(x => x.Id == InputType)?.Description}";
            }

            if (!string.IsNullOrEmpty(Remarks))
            {
                criterions.Add(Expression.MultiLike(nameof(AnimalView.InputRemarks), Remarks));
                CriterionDescription += $"  Uwagi: {Remarks}";
            }

            if (Box > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.IdBox), Box));
                CriterionDescription += $"  Boks: {Boxes.FirstOrDefault(x => x.Id == Box)}";
            }

            // -1 keeps only animals with Mark 0, and -2 keeps any positive Mark. Every other
            // non-zero value, including -3, is an exact match. The label comes from the Marks
            // dictionary. For a key it lacks, FirstOrDefault returns a default pair whose Value is
            // null, so the label is empty.
            if (Mark != 0)
            {
                if (Mark == -1)
                    criterions.Add(Expression.Eq(nameof(AnimalView.Mark), 0));
                else if (Mark == -2)
                    criterions.Add(Expression.Gt(nameof(AnimalView.Mark), 0));
                else
                    criterions.Add(Expression.Eq(nameof(AnimalView.Mark), Mark));
                CriterionDescription += $"  Wyróżnienie: {Marks.FirstOrDefault(x => x.Key == Mark).Value}";
            }

            if (Region > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.IdRegion), Region));
                CriterionDescription += $"  Region: {Regions.FirstOrDefault(x => x.Id == Region)?.Description}";
            }

            if (Commune > 0)
            {
                criterions.Add(Expression.Eq(nameof(AnimalView.IdCommune), Commune));
                // Communes are labelled by ShortName, unlike the other lists, which use
                // Description.
                CriterionDescription += $"  Gmina: {Communes.FirstOrDefault(x => x.Id == Commune)?.ShortName}";
            }

            // Each selected report adds its own criterion next to the others. Selecting 1 and 2
            // together therefore asks for Quarantine both on or after today and before today.
            if (Reports.SelectedItems.Any())
            {
                foreach (var item in Reports.SelectedItems)
                {
                    switch (item.Id)
                    {
                        case 1:
                            // The Quarantine date is compared with today. Report 1 keeps animals
                            // whose quarantine date is today or later, and report 2 keeps those
                            // whose date is before today.
                            criterions.Add(Expression.Ge(nameof(AnimalView.Quarantine), DateTime.Today));
                            break;
                        case 2:
                            criterions.Add(Expression.Lt(nameof(AnimalView.Quarantine), DateTime.Today));
                            break;
                        case 3:
                            // Unlike the others, this report queries the events service while the
                            // criteria are being built. It turns the result into a fixed list of
                            // animal ids, with no lower date bound and an upper bound of the
                            // current time.
                            criterions.Add(Expression.In(nameof(AnimalView.Id),
                                WithoutVaccinations(null, DateTime.Now)));
                            break;
                        case 4:
                            // Reports 4 to 6 match animals whose Castration, Deworming or
                            // IdPicture column is null.
                            criterions.Add(Expression.IsNull(nameof(AnimalView.Castration)));
                            break;
                        case 5:
                            criterions.Add(Expression.IsNull(nameof(AnimalView.Deworming)));
                            break;
                        case 6:
                            criterions.Add(Expression.IsNull(nameof(AnimalView.IdPicture)));
                            break;
                    }
                }

                CriterionDescription +=
                    $"  Raport: {string.Join(", ", Reports.SelectedItems.Select(x => x.Description))}";
            }

            return criterions;
        }

        /// <summary>
        /// Asks the events service for animals without vaccinations in the given range and keeps
        /// only their IdAnimal values as an array, ready for an In criterion.
        /// </summary>
        private int[] WithoutVaccinations(DateTime? from, DateTime? to)
        {
            return _eventsService.GetAnimalsWithoutVaccinations(from, to).Select(x => x.IdAnimal).ToArray();
        }

        /// <summary>
        /// Calls the base reset first, then puts every field back to the value BuildCriterions
        /// treats as unset: null, 0, or an empty selection. Setting Kind to null already clears
        /// Race through the Kind setter. The explicit Race reset that follows repeats that.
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
            // The null-conditional leaves nothing to clear when SelectedItems is null. Preferences
            // and Reports themselves are kept, so their option lists stay in place.
            Preferences.SelectedItems?.Clear();
            Description = null;
            InPerson = null;
            RegisterBy = 0;
            // PeriodType goes back to 0, the first entry of PeriodTypes, rather than to an empty
            // choice, because every key of that dictionary names a date column.
            PeriodType = 0;
            FromDate = null;
            ToDate = null;
            InputType = 0;
            Remarks = null;
            Box = 0;
            Mark = 0;
            Region = 0;
            Commune = 0;
            Reports.SelectedItems?.Clear();
        }
    }
}
