/*
 * Serializable data shapes for shelter animals. AnimalView is a full animal row that pairs each
 * foreign id with its display text. AnimalPicture holds raw image bytes. CustomerAnimalsView is a
 * dated, numbered, typed record that ties a customer id to an animal id. NotificationView and
 * WithoutVaccinationView are the other two shapes, the second holding only an animal id. Sex and
 * age texts are not stored: they are worked out on each read by Animal's static helpers, so they
 * always follow Sex and DateOfBirth. Only AnimalView raises change notifications, and only for
 * Mark.
 */
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Stores;
using System;

namespace Ellenia.Shelter.Services.Model.Animals
{
    [Serializable]
    public class AnimalView : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only from InvertMark. Setting any property, including Mark itself, raises
        /// nothing, so a bound view sees Mark changes only when they go through InvertMark.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }
        public int IdCompany { get; set; }
        /// <summary>
        /// Each IdX here travels with a matching display string X (Box, Kind, Race, Colour and so
        /// on). These are separate settable properties, and nothing in this class keeps the pair in
        /// step.
        /// </summary>
        public int IdBox { get; set; }
        public string Box { get; set; }
        public string ChipNo { get; set; }
        public string Name { get; set; }
        public int IdKind { get; set; }
        public string Kind { get; set; }
        public int IdRace { get; set; }
        public string Race { get; set; }
        public int Sex { get; set; }
        /// <summary>
        /// Worked out on every read by passing Sex to Animal.GetSexInfo, so it changes whenever Sex
        /// changes.
        /// </summary>
        public string SexDesc { get { return Animal.GetSexInfo(Sex); } }
        public DateTime? DateOfBirth { get; set; }
        /// <summary>
        /// Worked out on every read from DateOfBirth. A null DateOfBirth is passed to
        /// Animal.GetAgeInfo as it is.
        /// </summary>
        public string Age { get { return Animal.GetAgeInfo(DateOfBirth); } }
        public int IdColour { get; set; }
        public string Colour { get; set; }
        public int IdParameter { get; set; }
        public string Parameter { get; set; }
        public int IdSize { get; set; }
        public string Size { get; set; }
        /// <summary>
        /// Null means no weight is set, and WeightDesc then returns null. Otherwise the value is
        /// formatted with N2 plus " kg", so 12.5 gives "12.50 kg", with separators taken from the
        /// current culture.
        /// </summary>
        public decimal? Weight { get; set; }
        public int IdRegion { get; set; }
        public string Region { get; set; }
        public int IdCommune { get; set; }
        public string Commune { get; set; }
        public string Description { get; set; }
        public DateTime InputDate { get; set; }
        public int? IdInputType { get; set; }
        public Number InputNo { get; set; }
        public string InputRemarks { get; set; }
        public int? InputUser { get; set; }
        /// <summary>
        /// Drives OnQuarantine. A null value means the animal never counts as being in quarantine.
        /// </summary>
        public DateTime? Quarantine { get; set; }
        public int IdCustomer { get; set; }
        public string Customer { get; set; }
        public string Preferences { get; set; }
        public DateTime? Castration { get; set; }
        public DateTime? Deworming { get; set; }
        public int? IdPicture { get; set; }

        /// <summary>
        /// Zero means unmarked. InvertMark switches it between 0 and the count it is given.
        /// </summary>
        public int Mark { get; set; }

        //Extra info
        public string WeightDesc { get { return Weight.HasValue ? string.Format("{0:N2} kg", Weight) : null; } }
        /// <summary>
        /// The value is compared with DateTime.Today, which is midnight. A Quarantine date of today
        /// at any hour gives true, yesterday gives false, and null gives false.
        /// </summary>
        public bool OnQuarantine { get { return Quarantine.HasValue ? Quarantine.Value >= DateTime.Today : false; } }

        /// <summary>
        /// Toggles Mark. If Mark is 0 it becomes count, otherwise it becomes 0: with count 3 the
        /// value goes 0 → 3, and a second call gives 0. A count of 0 leaves Mark at 0 both ways,
        /// yet the event still fires.
        /// </summary>
        public void InvertMark(int count)
        {
            this.Mark = this.Mark == 0 ? count : 0;
            // The check is needed because the event is null when nothing has subscribed.
            if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Mark"));
        }        
    }

    [Serializable]
    public class AnimalPicture
    {
        public int Id { get; set; }
        public int IdAnimal { get; set; }
        /// <summary>
        /// Raw picture bytes. This class checks neither their size nor their format.
        /// </summary>
        public byte[] Data { get; set; }
    }

    [Serializable]
    public class CustomerAnimalsView
    {
        public int Id { get; set; }
        public int IdCompany { get; set; }
        public int IdCustomer { get; set; }
        public int IdAnimal { get; set; }
        public DateTime Date { get; set; }
        public Number Number { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Stored text, unlike SexDesc, so it is not worked out from Type.
        /// </summary>
        public string TypeDesc { get; set; }
        public string ChipNo { get; set; }
        public string Name { get; set; }
        public string Kind { get; set; }     
        public string Race { get; set; }
        public int Sex { get; set; }
        public string SexDesc { get { return Animal.GetSexInfo(Sex); } }
        public DateTime? DateOfBirth { get; set; }
        public string Age { get { return Animal.GetAgeInfo(DateOfBirth); } }
        public string Region { get; set; }
        public string Commune { get; set; }
    }

    [Serializable]
    public class NotificationView
    {
        public int Id { get; set; }
        public int IdCompany { get; set; }
        public string ChipNo { get; set; }
        public string Name { get; set; }
        public int IdKind { get; set; }
        public string Kind { get; set; }
        public int IdRace { get; set; }
        public string Race { get; set; }
        public int Sex { get; set; }
        public string SexDesc { get { return Animal.GetSexInfo(Sex); } }
        public DateTime? DateOfBirth { get; set; }
        public string Age { get { return Animal.GetAgeInfo(DateOfBirth); } }
        public int IdColour { get; set; }
        public string Colour { get; set; }
        public int IdSize { get; set; }
        public string Size { get; set; }
        /// <summary>
        /// Here the weight is a plain decimal, unlike AnimalView, so it cannot be null and defaults
        /// to 0.
        /// </summary>
        public decimal Weight { get; set; }
        public int IdRegion { get; set; }
        public string Region { get; set; }
        public int IdCommune { get; set; }
        public string Commune { get; set; }
        public string Description { get; set; }
        public DateTime NotificationDate { get; set; }
        public int? IdNotificationType { get; set; }
        public Number NotificationNo { get; set; }
        public string NotificationRemarks { get; set; }
        public int? IdUser { get; set; }
        public int IdCustomer { get; set; }
        public string Customer { get; set; }
        public int? IdPicture { get; set; }
    }

    [Serializable]
    public class WithoutVaccinationView
    {
        /// <summary>
        /// Holds only the animal id. These rows are the result type of
        /// IEventsService.GetAnimalsWithoutVaccinations.
        /// </summary>
        public int IdAnimal { get; set; }
    }

}
