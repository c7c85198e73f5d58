/*
 * Lets the runtime map Java class names in four com/obnenix/auth subpackages to managed types on
 * demand. RegisterPackages gives TypeManager the package prefixes, each paired by position with a
 * lookup function. A lookup function builds its package's mapping table the first time it is
 * consulted. It then passes that table and the Java name to Lookup, which turns the matching
 * managed type name into a System.Type.
 */
namespace Java.Interop {

	internal class __TypeRegistrations {
		/// <summary>
		/// Each table stays null until its package's lookup function first runs, so unused packages
		/// never allocate their arrays.
		/// </summary>
		static string[] package_com_obnenix_auth_authorization_accesstoken_mappings;

		static string[] package_com_obnenix_auth_authorization_authcode_mappings;

		static string[] package_com_obnenix_auth_helper_mappings;

		static string[] package_com_obnenix_auth_network_mappings;

		public static void RegisterPackages ()
		{
			// The two arrays are paired by index, so the first prefix uses the first converter and
			// so on; adding or reordering a package must change both arrays the same way.
			TypeManager.RegisterPackages(
					new string[]{"com/obnenix/auth/authorization/accesstoken", "com/obnenix/auth/authorization/authcode", "com/obnenix/auth/helper", "com/obnenix/auth/network"},
					new System.Converter<string, System.Type>[]{new System.Converter<string, System.Type>(lookup_com_obnenix_auth_authorization_accesstoken_package), new System.Converter<string, System.Type>(lookup_com_obnenix_auth_authorization_authcode_package), new System.Converter<string, System.Type>(lookup_com_obnenix_auth_helper_package), new System.Converter<string, System.Type>(lookup_com_obnenix_auth_network_package)}
			);
		}

		static System.Type Lookup (string[] mappings, string javaType)
		{
			// A null result means no mapping matched, and the method returns null without calling
			// GetType.
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null)
				return null;
			// The managed name has no assembly part, so System.Type.GetType searches only the
			// calling assembly and the core library, and returns null if neither holds the type.
			return System.Type.GetType (t);
		}

		static System.Type lookup_com_obnenix_auth_authorization_accesstoken_package (string klass)
		{
			if (package_com_obnenix_auth_authorization_accesstoken_mappings == null) {
				// Each entry is written as JNI class name, a colon, then managed type name; for
				// example com/obnenix/auth/authorization/accesstoken/AccessToken$Factory maps to
				// Com.Obnenix.Auth.Authorization.Accesstoken.AccessTokenFactory.
				package_com_obnenix_auth_authorization_accesstoken_mappings = new string[]{
					"com/obnenix/auth/authorization/accesstoken/AccessToken$Factory:Com.Obnenix.Auth.Authorization.Accesstoken.AccessTokenFactory",
					"com/obnenix/auth/authorization/accesstoken/AccessTokenManager$Factory:Com.Obnenix.Auth.Authorization.Accesstoken.AccessTokenManagerFactory",
				};
			}
			return Lookup (package_com_obnenix_auth_authorization_accesstoken_mappings, klass);
		}

		static System.Type lookup_com_obnenix_auth_authorization_authcode_package (string klass)
		{
			if (package_com_obnenix_auth_authorization_authcode_mappings == null) {
				// The authcode table maps two nested Factory classes; other Java classes in this
				// package have no entry to match.
				package_com_obnenix_auth_authorization_authcode_mappings = new string[]{
					"com/obnenix/auth/authorization/authcode/AuthCodeManager$Factory:Com.Obnenix.Auth.Authorization.Authcode.AuthCodeManagerFactory",
					"com/obnenix/auth/authorization/authcode/AuthCodeService$Factory:Com.Obnenix.Auth.Authorization.Authcode.AuthCodeServiceFactory",
				};
			}
			return Lookup (package_com_obnenix_auth_authorization_authcode_mappings, klass);
		}

		static System.Type lookup_com_obnenix_auth_helper_package (string klass)
		{
			if (package_com_obnenix_auth_helper_mappings == null) {
				// Only CurrentActivityProvider$Factory and Encryptor$Factory are listed for the
				// helper package.
				package_com_obnenix_auth_helper_mappings = new string[]{
					"com/obnenix/auth/helper/CurrentActivityProvider$Factory:Com.Obnenix.Auth.Helper.CurrentActivityProviderFactory",
					"com/obnenix/auth/helper/Encryptor$Factory:Com.Obnenix.Auth.Helper.EncryptorFactory",
				};
			}
			return Lookup (package_com_obnenix_auth_helper_mappings, klass);
		}

		static System.Type lookup_com_obnenix_auth_network_package (string klass)
		{
			if (package_com_obnenix_auth_network_mappings == null) {
				// The network table follows the same pattern, mapping two nested Factory classes
				// to managed types.
				package_com_obnenix_auth_network_mappings = new string[]{
					"com/obnenix/auth/network/ApiErrorHandlingService$Factory:Com.Obnenix.Auth.Network.ApiErrorHandlingServiceFactory",
					"com/obnenix/auth/network/AuthNetworkService$Factory:Com.Obnenix.Auth.Network.AuthNetworkServiceFactory",
				};
			}
			return Lookup (package_com_obnenix_auth_network_mappings, klass);
		}
	}
}
