/*
 * Holds the filter inputs for the notifications register and turns them into query criteria. Each
 * filter value is a bindable property that raises change notifications through SetProperty, and
 * each option list comes from Global, passed through WithEmpty. A value of zero, null or an empty
 * string means "not filtered". BuildCriterions starts from the base class criteria, adds one
 * criterion for each filter that is set, and appends a matching label to CriterionDescription,
 * which printouts later use as a header. ClearCriterions puts every field back to its unfiltered
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Shelter.Gui.Model.Animals;
using Ellenia.Shelter.Gui.View;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model
{
    public class NotificationsFilterModel : PointFilterModel
    {
        public NotificationsFilterModel()
        {
            // Each preference becomes a tuple of its id with its description used twice, and the
            // empty string is the second constructor argument. Building it here means
            // BuildCriterions and ClearCriterions find Preferences already set.
            Preferences = new MultiCheckViewModel(
              Global.Preferences.Select(x => Tuple.Create(x.Id, x.Description, x.Description)).ToList(), String.Empty);
        }

        #region Get

        private string _identifier;
        public String Identifier
        {
            get { return _identifier; }
            set { SetProperty(ref _identifier, value, () => Identifier); }
        }

        public IList<Kind> Kinds
        {
            get { return Global.Kinds.WithEmpty(); }
        }

        private Kind _kind;
        public Kind Kind
        {
            get { return _kind; }
            set
            {
                SetProperty(ref _kind, value, () => Kind);
                // Races depend on the kind (BuildCriterions looks the race up in Kind.Races), so
                // any assignment resets Race, even one that sets the same kind again.
                Race = 0;
            }
        }

        private int _race;
        public int Race
        {
            get { return _race; }
            set { SetProperty(ref _race, value, () => Race); }
        }

        public IDictionary<Int32, String> Ages
        {
            get { return Global.Ages.WithEmpty(); }
        }

        private int _age;

        public int Age
        {
            get { return _age; }
            set { SetProperty(ref _age, value, () => Age); }
        }

        public IDictionary<Int32, String> Sexes
        {
            get { return Global.Sexes.WithEmpty(); }
        }

        private int _sex;

        public int Sex
        {
            get { return _sex; }
            set { SetProperty(ref _sex, value, () => Sex); }
        }

        public IList<Size> Sizes
        {
            get { return Global.Sizes.WithEmpty(); }
        }

        private int _size;

        public int Size
        {
            get { return _size; }
            set { SetProperty(ref _size, value, () => Size); }
        }

        public IList<Colour> Colours
        {
            get { return Global.Colours.WithEmpty(); }
        }

        private int _colour;

        public int Colour
        {
            get { return _colour; }
            set { SetProperty(ref _colour, value, () => Colour); }
        }

        public MultiCheckViewModel Preferences { get; set; }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, () => Description); }
        }

        private string _customer;

        public string Customer
        {
            get { return _customer; }
            set { SetProperty(ref _customer, value, () => Customer); }
        }

        public IList<User> Users
        {
            get { return Global.Users.WithEmpty(); }
        }

        private int _registerBy;

        public int RegisterBy
        {
            get { return _registerBy; }
            set { SetProperty(ref _registerBy, value, () => RegisterBy); }
        }

        private int _periodType;

        public int PeriodType
        {
            get { return _periodType; }
            set { SetProperty(ref _periodType, value, () => PeriodType); }
        }

        public IDictionary<Int32, String> PeriodTypes
        {
            // Only key 0 is offered, and BuildCriterions maps 0 to the NotificationDate column.
            get { return new Dictionary<Int32, String> { { 0, "Data zgłoszenia" } }; }
        }

        private DateTime? _fromDate;

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { SetProperty(ref _fromDate, value, () => FromDate); }
        }

        private DateTime? _toDate;

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { SetProperty(ref _toDate, value, () => ToDate); }
        }

        private int _notificationType;

        public int NotificationType
        {
            get { return _notificationType; }
            set { SetProperty(ref _notificationType, value, () => NotificationType); }
        }

        public IDictionary<Int32, String> NotificationTypes
        {
            get { return Global.NotificationTypes.WithEmpty(); }
        }

        private string _remarks;

        public string Remarks
        {
            get { return _remarks; }
            set { SetProperty(ref _remarks, value, () => Remarks); }
        }

        public IList<Region> Regions
        {
            get { return Global.Regions.WithEmpty(); }
        }

        private int _region;

        public int Region
        {
            get { return _region; }
            set { SetProperty(ref _region, value, () => Region); }
        }

        public IList<Commune> Communes
        {
            get { return Global.Communes.WithEmpty(); }
        }

        private int _commune;

        public int Commune
        {
            get { return _commune; }
            set { SetProperty(ref _commune, value, () => Commune); }
        }

        #endregion

        public override IList<Ellenia.Core.Services.Model.Criteria.ICriterion> BuildCriterions()
        {
            // Builds on the base list, so the point criteria from PointFilterModel are combined
            // with the notification filters below.
            IList<ICriterion> criterions = base.BuildCriterions();
            if (!String.IsNullOrEmpty(Identifier))
            {
                // One identifier is tried against three fields at once: a MultiLike on Name, an
                // exact match on ChipNo, or a Like on NotificationNo using the value from
                // Number.Parse.
                criterions.Add(Expression.Or(
                    Expression.MultiLike("Name", Identifier),
                    Expression.Or(
                        Expression.Eq("ChipNo", Identifier),
                        Expression.Like("NotificationNo", Number.Parse(Identifier)))));
                CriterionDescription += "  Id: " + Identifier;
            }

            if (Kind != null && Kind.Id > 0)
            {
                criterions.Add(Expression.Eq("IdKind", Kind.Id));
                CriterionDescription += "  Gatunek: " + Kind.Description;

                // Race is checked only inside the Kind branch, so a race without a kind adds no
                // criterion.
                if (Race > 0)
                {
                    criterions.Add(Expression.Eq("IdRace", Race));
                    CriterionDescription += "  Rodzaj: " + Kind.Races.FirstOrDefault(x => x.Id == Race)?.Description;
                }
            }

            if (Age > 0)
            {
                // Age is a key of Ages and acts as the upper limit in months; max is the largest
                // key below it, floored at 0. For example, with keys 3, 12 and 36 and Age = 12,
                // max is 3. Birth dates then run from today minus 12 months to today minus 3
                // months, so only animals 3 to 12 months old match.
                int max = Math.Max(0, Ages.Where(x => x.Key < Age).Max(x => x.Key));
                criterions.Add(Expression.Ge("DateOfBirth", DateTime.Today.AddMonths(-Age)));
                criterions.Add(Expression.Le("DateOfBirth", DateTime.Today.AddMonths(-max)));
                CriterionDescription += "  Wiek: " + Ages[Age];
            }

            if (Sex > 0)
            {
                criterions.Add(Expression.Eq("Sex", Sex));
                CriterionDescription += "  Płeć: " + Sexes[Sex];
            }

            if (Size > 0)
            {
                criterions.Add(Expression.Eq("IdSize", Size));
                CriterionDescription += "  Rozmiar: " + Sizes.FirstOrDefault(x => x.Id == Size)?.Description;
            }

            if (Colour > 0)
            {
                criterions.Add(Expression.Eq("IdColour", Colour));
                CriterionDescription += "  Umaszczenie: " + Colours.FirstOrDefault(x => x.Id == Colour)?.Description;
            }

            if (Preferences.SelectedItems.Any())
            {
                // Each selected id is wrapped in semicolons and the pieces are joined with "|".
                // Ids 2 and 5 give ";2;|;5;". The semicolons keep id 2 from matching inside a
                // value such as ";12;".
                criterions.Add(Expression.MultiLike("Preferences",
                    String.Join("|", Preferences.SelectedItems.Select(x => String.Format(";{0};", x.Id)))));
                CriterionDescription += "  Preferencje: " + String.Join(", ", Preferences.SelectedItems.Select(x => x.Description));
            }

            if (!String.IsNullOrEmpty(Description))
            {
                criterions.Add(Expression.MultiLike("Description", Description));
                CriterionDescription += "  Opis: " + Description;
            }

            if (!String.IsNullOrEmpty(Customer))
            {
                criterions.Add(Expression.MultiLike("Customer", Customer));
                CriterionDescription += "  Zgłaszający: " + Customer;
            }

            if (RegisterBy > 0)
            {
                criterions.Add(Expression.Eq("IdUser", RegisterBy));
                // The label uses the user's Name, while most other lookups use Description.
                CriterionDescription += "  Zarejestrował: " + Users.FirstOrDefault(x => x.Id == RegisterBy)?.Name;
            }

            // PeriodTypes holds only key 0, so the date bounds below are applied to
            // NotificationDate and labelled "Data zgłoszenia".
            var periodField = (PeriodType == 0 ? "NotificationDate" : "");
            var periodDesc = (PeriodType == 0 ? "Data zgłoszenia" : "");

            if (FromDate.HasValue)
            {
                // The bounds use Ge and Le, so a record dated exactly on FromDate or ToDate is
                // included. Either bound can be set without the other.
                criterions.Add(Expression.Ge(periodField, FromDate));
                CriterionDescription += "  " + periodDesc + " od: " + FromDate.Value.ToShortDateString();
            }

            if (ToDate.HasValue)
            {
                criterions.Add(Expression.Le(periodField, ToDate));
                CriterionDescription += "  " + periodDesc + " do: " + ToDate.Value.ToShortDateString();
            }

            if (NotificationType > 0)
            {
                criterions.Add(Expression.Eq("IdNotificationType", NotificationType));
                CriterionDescription += "  Typ wydania: " + NotificationTypes[NotificationType];
            }

            if (!String.IsNullOrEmpty(Remarks))
            {
                criterions.Add(Expression.MultiLike("NotificationRemarks", Remarks));
                CriterionDescription += "  Uwagi: " + Remarks;
            }

            if (Region > 0)
            {
                criterions.Add(Expression.Eq("IdRegion", Region));
                CriterionDescription += String.Format("  Region: {0}", Regions.FirstOrDefault(x => x.Id == Region)?.Description);
            }

            if (Commune > 0)
            {
                criterions.Add(Expression.Eq("IdCommune", Commune));
                // Communes are labelled by ShortName rather than Description.
                CriterionDescription += String.Format("  Gmina: {0}", Communes.FirstOrDefault(x => x.Id == Commune)?.ShortName);
            }

            return criterions;
        }

        public override void ClearCriterions()
        {
            base.ClearCriterions();

            // Setting Kind to null already resets Race through its setter; the explicit Race = 0
            // below gives the same result.
            Identifier = null;
            Kind = null;
            Race = 0;
            Age = 0;
            Sex = 0;
            Size = 0;
            Colour = 0;
            // The null-conditional skips the clear when SelectedItems is null.
            Preferences.SelectedItems?.Clear();
            Description = null;
            Customer = null;
            RegisterBy = 0;
            PeriodType = 0;
            FromDate = null;
            ToDate = null;
            NotificationType = 0;
            Remarks = null;
            Region = 0;
            Commune = 0;
        }
    }
}
