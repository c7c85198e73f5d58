/*
 * Binds a Java interface so that .NET code can read the Android Activity a Java-side provider
 * reports as current, with calls routed through the registered invoker type.
 */
using Android.Runtime;

namespace Com.Obnenix.Auth.Helper
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.auth.helper']/interface[@name='CurrentActivityProvider']"
	[Register ("com/obnenix/auth/helper/CurrentActivityProvider", "", "Com.Obnenix.Auth.Helper.ICurrentActivityProviderInvoker")]
	public partial interface ICurrentActivityProvider : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Read-only: the getter is registered against the Java method getCurrentActivity, which
		/// takes no arguments and returns android.app.Activity.
		/// </summary>
		global::Android.App.Activity CurrentActivity {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.helper']/interface[@name='CurrentActivityProvider']/method[@name='getCurrentActivity' and count(parameter)=0]"
			[Register ("getCurrentActivity", "()Landroid/app/Activity;", "GetGetCurrentActivityHandler:Com.Obnenix.Auth.Helper.ICurrentActivityProviderInvoker, Com.Obnenix.Sdk.Auth")] get;
		}

	}
}
