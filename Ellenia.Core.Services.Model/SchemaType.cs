namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Kinds of schemes (Scheme.Type) that statistics tell apart.
	/// </summary>
	public enum SchemaType
	{
		Input = 1,
		Output = 2
	}
}
