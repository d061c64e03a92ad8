namespace Ellenia.Core.Services.Model
{
	public interface ISettingsService
	{
	}
}
