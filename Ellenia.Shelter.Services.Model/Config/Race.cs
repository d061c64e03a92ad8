/*
 * Dictionary item linked to a Kind. The Kind setter, which the Kind constructor also uses, records
 * a non-null kind's Id in a private field.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
	using System;

	[Serializable]
	public class Race : IDictionaryItem
	{
		private int _idKind;
		private Kind _kind;

		public Race() {}

		public Race(Kind kind)
		{
			Kind = kind;
		}

		public int Id { get; set; }

		public string Description { get; set; }

		public int Sequence { get; set; }

		public Kind Kind
		{
			get { return _kind; }
			set
			{
				_kind = value;
				if (value != null)
					_idKind = value.Id;
			}
		}
	}
}
