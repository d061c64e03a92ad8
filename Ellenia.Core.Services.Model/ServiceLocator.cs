using Autofac;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Gives the program's services from the container built at start.
	/// </summary>
	public static class ServiceLocator
	{
		private static IContainer _container;

		public static void Start(IContainer container)
		{
			_container = container;
		}

		public static T GetService<T>()
		{
			return _container.Resolve<T>();
		}
	}
}
