using System;
using System.Collections.Generic;

namespace Ellenia.Core.Services.Model.Config
{
	/// <summary>
	/// Scheme of an operation: its kind (Type), numbering and the templates it prints.
	/// </summary>
	[Serializable]
	public abstract class Scheme
	{
		protected Scheme()
		{
			IsActive = true;
			Templates = new List<Template>();
		}

		public int Id { get; set; }

		public int IdCompany { get; set; }

		public string Name { get; set; }

		public int Type { get; set; }

		public string TypeDesc { get; set; }

		public NumberingType NumberType { get; set; }

		public string NumberPrefix { get; set; }

		public int NumberMinLength { get; set; }

		public bool IsActive { get; set; }

		public bool IsDefault { get; set; }

		public IList<Template> Templates { get; set; }

		/// <summary>
		/// Whether a copy of the scheme may be made.
		/// </summary>
		public abstract bool CanDuplicate { get; }

		/// <summary>
		/// Order of the schemes: by kind, then by name.
		/// </summary>
		public virtual int DefaultSortBy
		{
			get { return Type * 1000; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
