namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	/// <summary>
	/// Zapisany raport
	/// </summary>
	[Serializable]
	public class Report
	{
		/// <summary>Zwierzęta przyjęte</summary>
		public const int INPUTS = 10;
		/// <summary>Zwierzęta przebywające</summary>
		public const int STAYING = 20;
		/// <summary>Zwierzęta wydane</summary>
		public const int OUTPUTS = 30;
		/// <summary>Szczepienia</summary>
		public const int VACCINATIONS = 40;
		/// <summary>Zwierzęta nieszczepione</summary>
		public const int NOT_VACCINATIONS = 45;
		/// <summary>Leczenie/zabiegi</summary>
		public const int CURES = 50;
		/// <summary>Zwierzęta wysterylizowane</summary>
		public const int STERILIZED = 60;
		/// <summary>Zwierzęta niewysterylizowane</summary>
		public const int NOT_STERILIZED = 70;
		/// <summary>Kontrole</summary>
		public const int INSPECTIONS = 80;
		/// <summary>Wyprowadzenia</summary>
		public const int WALKS = 90;
		/// <summary>Rejestracja zwierzęcia</summary>
		public const int INPUTS_ANIMAL_CARDS = 110;

		public int Id { get; set; }

		/// <summary>
		/// Kind:
		/// 10 - Zwierzęta przyjęte
		/// 20 - Zwierzęta przebywające
		/// 30 - Zwierzęta wydane
		/// 40 - Szczepienia
		/// 45 - Zwierzęta nieszczepione
		/// 50 - Leczenie/zabiegi
		/// 60 - Zwierzęta wysterylizowane
		/// 70 - Zwierzęta niewysterylizowane
		/// 80 - Kontrole
		/// 90 - Wyprowadzenia
		/// 110 - Rejestracja zwierzęcia
		/// </summary>
		public int Kind { get; set; }

		public string Name { get; set; }

		public string Template { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// Groups report kinds into the sections of the report menu. An unknown Kind gives an empty
		/// string.
		/// </summary>
		public string KindDesc
		{
			get
			{
				switch (Kind)
				{
					case INPUTS:
					case STAYING:
					case OUTPUTS:
					case INPUTS_ANIMAL_CARDS:
						return "Zwierzęta przyjęte, przebywające, wydane";
					case VACCINATIONS:
					case NOT_VACCINATIONS:
					case CURES:
					case STERILIZED:
					case NOT_STERILIZED:
						return "Szczepienia, leczenie, zabiegi";
					case WALKS:
						return "Spacery, wybiegi";
					case INSPECTIONS:
						return "Kontrole poadopcyjne";
					default:
						return "";
				}
			}
		}
	}
}
