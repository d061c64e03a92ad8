/*
 * Statistic row holding a Count for a company, kind, schema, schema type and type, with an
 * optional Date and name and description text.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	[Serializable]
	public class InputOutputStatisticView
	{
		public int Id { get; set;  }

		public int IdCompany { get; set;  }

		public int IdKind { get; set;  }

		public DateTime? Date { get; set;  }

		public int IdSchema { get; set;  }

		public int SchemaType { get; set;  }

		public int IdType { get; set;  }

		public string Name { get; set;  }

		public string Description { get; set;  }

		public int Count { get; set;  }
	}
}
