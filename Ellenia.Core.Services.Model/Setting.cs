using System;
using System.Linq;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// One row of settings: a global one has IdCompany 0, a company one overrides it.
	/// The value is kept as text: "1"/"true" reads as true, and IntValue takes the digits, so a
	/// port stored as "COM3" gives 3 and its name.
	/// </summary>
	[Serializable]
	public class Setting
	{
		public int Id { get; set; }

		public int IdCompany { get; set; }

		public string Value { get; set; }

		public bool BoolValue
		{
			get { return Value == "1" || string.Equals(Value, "true", StringComparison.OrdinalIgnoreCase); }
		}

		public int IntValue
		{
			get
			{
				int value;
				return int.TryParse(new string((Value ?? "").Where(char.IsDigit).ToArray()), out value) ? value : 0;
			}
		}

		public override string ToString()
		{
			return Value;
		}

		/// <summary>
		/// A row is known by its id and company.
		/// </summary>
		public override bool Equals(object obj)
		{
			var setting = obj as Setting;
			return setting != null && setting.Id == Id && setting.IdCompany == IdCompany;
		}

		public override int GetHashCode()
		{
			return HashCodeHelper.Get(Id, IdCompany);
		}
	}
}
