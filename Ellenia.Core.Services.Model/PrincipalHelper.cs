namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Keeps the principal of the program for every thread, the windows' and the background ones;
	/// the calling thread also gets it as Thread.CurrentPrincipal, which role checks read.
	/// </summary>
	public static class PrincipalHelper
	{
		public static CompanyPrincipal Principal { get; private set; }

		/// <summary>
		/// Null when no company principal is set.
		/// </summary>
		public static CompanyIdentity Identity
		{
			get { return Principal != null ? Principal.Identity as CompanyIdentity : null; }
		}

		public static void SetPrincipal(CompanyPrincipal principal)
		{
			Principal = principal;
			System.Threading.Thread.CurrentPrincipal = principal;
		}
	}
}
