namespace Ellenia.Shelter.Services.Model
{
	
	using System;

	/// <summary>
	/// Settings for the shelter module, extending the core settings with shelter-specific options.
	/// </summary>
	[Serializable]
	public class Settings : Core.Services.Model.CoreSettings
	{
		/// <summary>
		/// Setting keys. Each constant is the numeric identifier of one setting and must stay
		/// unique across this class and CoreIdentifiers, since both share one key space.
		/// </summary>
		public new class Identifiers : Core.Services.Model.CoreSettings.CoreIdentifiers
		{
			/// <summary>Od razu po dodaniu do schroniska wyświetla kartę dodanego zwierzęcia </summary>
			public const int ShowAnimalCardAfterInsert = 45;
			/// <summary>Usuwać zdjęcia po oddaniu (wydanie)</summary>
			public const int DeletePicturesAfterIssue = 16;
			/// <summary>Usuwac spacery po wydaniu</summary>
			public const int DeleteWalksAfterIssue = 15;
			/// <summary>Wymagaj numeru mikroczipa podczas dodawania do schroniska</summary>
			public const int ChipNumberIsMadatory = 26;
			#region Kasa/kontrahent
			/// <summary>Metoda zaokrąglania kwot</summary>
			public const int RoundingMethod = 2;
			/// <summary>Ostrzrzeżenia o przekroczeniu limitu zaległości na karcie zwierzaka</summary>
			/// <value>
			/// 0 - brak ostrzrzeżenia
			/// 1 - w postaci tekstu na ekranie karty
			/// 2 - w postaci okna dialogowego przy każdym otwarciu karty
			/// </value>
			public const int BalanceWarning = 12;
			/// <summary>Można dodać drugiego kontrahenta opłacającego karmę</summary>
			/// <value>
			/// 0 - nie
			/// 1 - tak
			/// </value>
			public const int CanAddSecondCustomer = 31;
			#endregion
			#region Terminarz
			/// <summary>Ile dni przed terminem szczepienia wyświetlać ostrzeżenie</summary>
			public const int ScheduleMandatoryVaccinations = 101;
			/// <summary>Ile dni przed datą kontroli poadopcyjne wyświetlać ostrzeżenie</summary>
			public const int ScheduleAdoptionControls = 102;
			#endregion
			#region Drukarka fiskalna
			/// <summary>Rodzaj dokumentu przy rejestracji w kasie fiskalnej</summary>
			public const int FiscalPrinterDocType = 307;
			/// <summary>Rodzaj czynności przy rejestracji w kasie fiskalnej</summary>
			public const int FiscalPrinterOperationType = 312;
			#endregion
			#region Kody kreskowe
			/// <summary>W podglądzie drukowania umów wyświetlać pod polem podpisu czarne pole z kodem kreskowym</summary>
			public const int BarCodeForContracts = 401;
			/// <summary>Nadawać kod kreskowy przedmiotom</summary>
			public const int BarCodeForThings = 402;
			#endregion
		}

		/// <summary>
		/// Matches Identifiers.ShowAnimalCardAfterInsert; the property name mirrors the constant
		/// name.
		/// </summary>
		public bool ShowAnimalCardAfterInsert { get; set; }

		public bool DeletePicturesAfterIssue { get; set; }

		public bool DeleteWalksAfterIssue { get; set; }

		public bool ChipNumberIsMadatory { get; set; }

		#region Kasa/kontrahent
		/// <summary>
		/// Integer code for how amounts are rounded; its meaning is defined wherever amounts are
		/// rounded.
		/// </summary>
		public int RoundingMethod { get; set; }

		/// <summary>
		/// Values follow Identifiers.BalanceWarning: 0 no warning, 1 on-screen text on the card, 2
		/// a dialog each time the card opens.
		/// </summary>
		public BalanceWarning BalanceWarning { get; set; }

		/// <summary>
		/// Maps to the 0/1 value of Identifiers.CanAddSecondCustomer.
		/// </summary>
		public bool CanAddSecondCustomer { get; set; }
		#endregion

		#region Terminarz
		/// <summary>
		/// Number of days before a due vaccination that the schedule starts warning.
		/// </summary>
		public ScheduleDays ScheduleMandatoryVaccinations { get; set; }

		/// <summary>
		/// Number of days before a post-adoption check date that the schedule starts warning.
		/// </summary>
		public ScheduleDays ScheduleAdoptionControls { get; set; }
		#endregion

		#region Drukarka fiskalna
		/// <summary>
		/// Document type sent when a sale is registered on the fiscal printer.
		/// </summary>
		public FiscalPrinterDocType FiscalPrinterDocType { get; set; }

		public FiscalPrinterOperationType FiscalPrinterOperationType { get; set; }
		#endregion

		#region Kody kreskowe
		public bool BarCodeForContracts { get; set; }

		public bool BarCodeForThings { get; set; }
		#endregion
	}

	#region Log
	/// <summary>
	/// Numeric codes for logged operations on animal pictures.
	/// </summary>
	public class Log
	{
		public const int ANIMAL_PICTURE_UPDATE = 1;
		public const int ANIMAL_PICTURE_DELETE = 2;
	}

	#endregion
}
