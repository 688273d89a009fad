// Stand-in for Android.App of Mono.Android: the application context and activities.
namespace Android.App
{
	using Android.Content;

	public class Application : ContextWrapper
	{
		static Application contexto;

		public static Context Context => contexto ??= new Application ();

		public override Context ApplicationContext => this;
	}

	public class Activity : ContextWrapper { }
}
