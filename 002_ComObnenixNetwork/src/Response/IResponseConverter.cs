namespace Com.Obnenix.Network.Response {

// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.network.response']/interface[@name='ResponseConverter']"
[global::Android.Runtime.Register("com/obnenix/network/response/ResponseConverter", "", "Com.Obnenix.Network.Response.IResponseConverterInvoker")]
[global::Java.Interop.JavaTypeParameters (new string [] {"F","T"})]
public partial interface IResponseConverter : global::Android.Runtime.IJavaObject {
	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network.response']/interface[@name='ResponseConverter']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='F']]"
	[global::Android.Runtime.Register ("convert", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetConvert_Ljava_lang_Object_Handler:Com.Obnenix.Network.Response.IResponseConverterInvoker, Com.Obnenix.Sdk.Network")]
	global::Java.Lang.Object Convert (global::Java.Lang.Object param);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network.response']/interface[@name='ResponseConverter']/method[@name='fromArray' and count(parameter)=2 and parameter[1][@type='org.json.JSONArray'] and parameter[2][@type='int']]"
	[global::Android.Runtime.Register ("fromArray", "(Lorg/json/JSONArray;I)Ljava/lang/Object;", "GetFromArray_Lorg_json_JSONArray_IHandler:Com.Obnenix.Network.Response.IResponseConverterInvoker, Com.Obnenix.Sdk.Network")]
	global::Java.Lang.Object FromArray (global::Org.Json.JSONArray array, int position);
}
}
