namespace Com.Obnenix.Network {

// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.network']/interface[@name='NetworkService']"
[global::Android.Runtime.Register("com/obnenix/network/NetworkService", "", "Com.Obnenix.Network.INetworkServiceInvoker")]
public partial interface INetworkService : global::Android.Runtime.IJavaObject {
	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='NetworkService']/method[@name='request' and count(parameter)=2 and parameter[1][@type='com.obnenix.network.IRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter&lt;T&gt;']]"
	[global::Android.Runtime.Register ("request", "(Lcom/obnenix/network/IRequest;Lcom/obnenix/network/response/ResponseStringConverter;)Ljava/lang/Object;", "GetRequest_Lcom_obnenix_network_IRequest_Lcom_obnenix_network_response_ResponseStringConverter_Handler:Com.Obnenix.Network.INetworkServiceInvoker, Com.Obnenix.Sdk.Network")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	global::Java.Lang.Object Request (global::Com.Obnenix.Network.IRequest request, global::Com.Obnenix.Network.Response.ResponseStringConverter responseStringConverter);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='NetworkService']/method[@name='request' and count(parameter)=3 and parameter[1][@type='com.obnenix.network.IRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter&lt;T&gt;'] and parameter[3][@type='com.obnenix.network.callback.ResponseCallback&lt;T&gt;']]"
	[global::Android.Runtime.Register ("request", "(Lcom/obnenix/network/IRequest;Lcom/obnenix/network/response/ResponseStringConverter;Lcom/obnenix/network/callback/ResponseCallback;)Ljava/util/concurrent/Future;", "GetRequest_Lcom_obnenix_network_IRequest_Lcom_obnenix_network_response_ResponseStringConverter_Lcom_obnenix_network_callback_ResponseCallback_Handler:Com.Obnenix.Network.INetworkServiceInvoker, Com.Obnenix.Sdk.Network")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	global::Java.Util.Concurrent.IFuture Request (global::Com.Obnenix.Network.IRequest request, global::Com.Obnenix.Network.Response.ResponseStringConverter responseStringConverter, global::Com.Obnenix.Network.Callback.ResponseCallback responseCallback);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='NetworkService']/method[@name='request' and count(parameter)=3 and parameter[1][@type='com.obnenix.network.IRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter&lt;T&gt;'] and parameter[3][@type='com.obnenix.network.response.CustomErrorConverter&lt;E&gt;']]"
	[global::Android.Runtime.Register ("request", "(Lcom/obnenix/network/IRequest;Lcom/obnenix/network/response/ResponseStringConverter;Lcom/obnenix/network/response/CustomErrorConverter;)Ljava/lang/Object;", "GetRequest_Lcom_obnenix_network_IRequest_Lcom_obnenix_network_response_ResponseStringConverter_Lcom_obnenix_network_response_CustomErrorConverter_Handler:Com.Obnenix.Network.INetworkServiceInvoker, Com.Obnenix.Sdk.Network")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T", "E extends java.lang.Exception"})]
	global::Java.Lang.Object Request (global::Com.Obnenix.Network.IRequest request, global::Com.Obnenix.Network.Response.ResponseStringConverter responseStringConverter, global::Com.Obnenix.Network.Response.ICustomErrorConverter errorConverter);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='NetworkService']/method[@name='request' and count(parameter)=4 and parameter[1][@type='com.obnenix.network.IRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter&lt;T&gt;'] and parameter[3][@type='com.obnenix.network.response.CustomErrorConverter&lt;E&gt;'] and parameter[4][@type='com.obnenix.network.callback.ResponseCallback&lt;T&gt;']]"
	[global::Android.Runtime.Register ("request", "(Lcom/obnenix/network/IRequest;Lcom/obnenix/network/response/ResponseStringConverter;Lcom/obnenix/network/response/CustomErrorConverter;Lcom/obnenix/network/callback/ResponseCallback;)Ljava/util/concurrent/Future;", "GetRequest_Lcom_obnenix_network_IRequest_Lcom_obnenix_network_response_ResponseStringConverter_Lcom_obnenix_network_response_CustomErrorConverter_Lcom_obnenix_network_callback_ResponseCallback_Handler:Com.Obnenix.Network.INetworkServiceInvoker, Com.Obnenix.Sdk.Network")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T", "E extends java.lang.Exception"})]
	global::Java.Util.Concurrent.IFuture Request (global::Com.Obnenix.Network.IRequest request, global::Com.Obnenix.Network.Response.ResponseStringConverter responseStringConverter, global::Com.Obnenix.Network.Response.ICustomErrorConverter errorConverter, global::Com.Obnenix.Network.Callback.ResponseCallback responseCallback);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='NetworkService']/method[@name='requestList' and count(parameter)=2 and parameter[1][@type='com.obnenix.network.IRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter&lt;T&gt;']]"
	[global::Android.Runtime.Register ("requestList", "(Lcom/obnenix/network/IRequest;Lcom/obnenix/network/response/ResponseStringConverter;)Ljava/util/List;", "GetRequestList_Lcom_obnenix_network_IRequest_Lcom_obnenix_network_response_ResponseStringConverter_Handler:Com.Obnenix.Network.INetworkServiceInvoker, Com.Obnenix.Sdk.Network")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	global::System.Collections.IList RequestList (global::Com.Obnenix.Network.IRequest request, global::Com.Obnenix.Network.Response.ResponseStringConverter responseStringConverter);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='NetworkService']/method[@name='requestList' and count(parameter)=3 and parameter[1][@type='com.obnenix.network.IRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter&lt;T&gt;'] and parameter[3][@type='com.obnenix.network.callback.ResponseCallback&lt;java.util.List&lt;T&gt;&gt;']]"
	[global::Android.Runtime.Register ("requestList", "(Lcom/obnenix/network/IRequest;Lcom/obnenix/network/response/ResponseStringConverter;Lcom/obnenix/network/callback/ResponseCallback;)Ljava/util/concurrent/Future;", "GetRequestList_Lcom_obnenix_network_IRequest_Lcom_obnenix_network_response_ResponseStringConverter_Lcom_obnenix_network_callback_ResponseCallback_Handler:Com.Obnenix.Network.INetworkServiceInvoker, Com.Obnenix.Sdk.Network")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	global::Java.Util.Concurrent.IFuture RequestList (global::Com.Obnenix.Network.IRequest request, global::Com.Obnenix.Network.Response.ResponseStringConverter responseStringConverter, global::Com.Obnenix.Network.Callback.ResponseCallback responseCallback);

}
}
