using Autofac;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui
{
	/// <summary>
	/// Registers the program's services: every class of the services' assemblies that implements
	/// a service interface of the model, one instance each, run in this process.
	/// </summary>
	public class Container : Module
	{
		/// <summary>
		/// Assembly holding the services (its App.config names it as Data.Mappings too).
		/// </summary>
		private const string ServicesAssembly = "Shelter.Services";

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);
			builder.RegisterAssemblyTypes(System.Reflection.Assembly.Load(ServicesAssembly))
				.Where(x => x.Name.EndsWith("Service"))
				.AsImplementedInterfaces()
				.SingleInstance();
		}
	}
}
