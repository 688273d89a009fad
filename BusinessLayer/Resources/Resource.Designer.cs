#pragma warning disable 1591

namespace BusinessLayer {
	
	
	/// <summary>
	///  Esta es una clase generada, y debe estar en un archivo fuente .cs para ser reconocidad por el IDE de Visual Studio.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public Resource() {
		}
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute() {
			}
		}
		
		public partial class String {
			
			public static int ApplicationName = 2130837505;
			
			public static int Hello = 2130837504;
			
			public static int library_name = 2130837506;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String() {
			}
		}
	}
}
#pragma warning restore 1591
