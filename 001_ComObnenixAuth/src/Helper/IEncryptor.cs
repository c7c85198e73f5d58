using System;
using Android.Runtime;

namespace Com.Obnenix.Auth.Helper
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.auth.helper']/interface[@name='Encryptor']"
	[Register ("com/obnenix/auth/helper/Encryptor", "", "Com.Obnenix.Auth.Helper.IEncryptorInvoker")]
	public partial interface IEncryptor : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.helper']/interface[@name='Encryptor']/method[@name='decrypt' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("decrypt", "(Ljava/lang/String;)Ljava/lang/String;", "GetDecrypt_Ljava_lang_String_Handler:Com.Obnenix.Auth.Helper.IEncryptorInvoker, Com.Obnenix.Sdk.Auth")]
		string? Decrypt (string? encryptedText);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.helper']/interface[@name='Encryptor']/method[@name='encrypt' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encrypt", "(Ljava/lang/String;)Ljava/lang/String;", "GetEncrypt_Ljava_lang_String_Handler:Com.Obnenix.Auth.Helper.IEncryptorInvoker, Com.Obnenix.Sdk.Auth")]
		string? Encrypt (string? plainText);

	}
}
