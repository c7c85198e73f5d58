namespace Com.Obnenix.Network.Response {

// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.network.response']/interface[@name='CustomErrorConverter']"
[global::Android.Runtime.Register("com/obnenix/network/response/CustomErrorConverter", "", "Com.Obnenix.Network.Response.ICustomErrorConverterInvoker")]
[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
public partial interface ICustomErrorConverter : global::Android.Runtime.IJavaObject {
	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network.response']/interface[@name='CustomErrorConverter']/method[@name='convert' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
	[global::Android.Runtime.Register ("convert", "(ILjava/lang/String;)Ljava/lang/Object;", "GetConvert_ILjava_lang_String_Handler:Com.Obnenix.Network.Response.ICustomErrorConverterInvoker, Com.Obnenix.Sdk.Network")]
	global::Java.Lang.Object Convert (int errorCode, string errorBody);
}
}
