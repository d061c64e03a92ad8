/*
 * Event recording a move of an animal from one box to another. The Box and PrevBox setters copy
 * the assigned box's Id into IdBox and IdPrevBox, and a null assignment leaves the ids unchanged.
 * ToString formats both boxes through Box.ToString, which gives their sector and number.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	using System;
	using Config;

	[Serializable]
	public class ChangeBox : Event
	{
		private Box _box;
		private Box _prevBox;

		public int IdBox { get; set;  }

		public int IdPrevBox { get; set;  }

		public int? IdUser1 { get; set;  }

		/// <summary>Nowy boks</summary>
		public Box Box
		{
			get { return _box; }
			set
			{
				_box = value;
				if (value != null) IdBox = value.Id;
			}
		}

		/// <summary>Poprzedni boks</summary>
		public Box PrevBox
		{
			get { return _prevBox; }
			set
			{
				_prevBox = value;
				if (value != null) IdPrevBox = value.Id;
			}
		}

		public override string Operation
		{
			get { return "Zmiana boksu"; }
		}

		public override string ToString()
		{
			return String.Format("Przeniesienie zwierzęcia z boksu {0} do boksu {1}", PrevBox, Box);
		}
	}
}
