using System;
using Android.Runtime;

namespace Com.Obnenix.Auth.Network
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='AuthNetworkService']"
	[Register ("com/obnenix/auth/network/AuthNetworkService", "", "Com.Obnenix.Auth.Network.IAuthNetworkServiceInvoker")]
	public partial interface IAuthNetworkService : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='AuthNetworkService']/method[@name='request' and count(parameter)=2 and parameter[1][@type='com.obnenix.auth.network.AuthorizedRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter']]"
		[Register ("request", "(Lcom/obnenix/auth/network/AuthorizedRequest;Lcom/obnenix/network/response/ResponseStringConverter;)Ljava/lang/Object;", "GetRequest_Lcom_obnenix_auth_network_AuthorizedRequest_Lcom_obnenix_network_response_ResponseStringConverter_Handler:Com.Obnenix.Auth.Network.IAuthNetworkServiceInvoker, Com.Obnenix.Sdk.Auth")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		global::Java.Lang.Object? Request (global::Com.Obnenix.Auth.Network.IAuthorizedRequest? request, global::Com.Obnenix.Network.Response.ResponseStringConverter? responseStringConverter);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='AuthNetworkService']/method[@name='request' and count(parameter)=3 and parameter[1][@type='com.obnenix.auth.network.AuthorizedRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter'] and parameter[3][@type='com.obnenix.network.callback.ResponseCallback']]"
		[Register ("request", "(Lcom/obnenix/auth/network/AuthorizedRequest;Lcom/obnenix/network/response/ResponseStringConverter;Lcom/obnenix/network/callback/ResponseCallback;)Ljava/util/concurrent/Future;", "GetRequest_Lcom_obnenix_auth_network_AuthorizedRequest_Lcom_obnenix_network_response_ResponseStringConverter_Lcom_obnenix_network_callback_ResponseCallback_Handler:Com.Obnenix.Auth.Network.IAuthNetworkServiceInvoker, Com.Obnenix.Sdk.Auth")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		global::Java.Util.Concurrent.IFuture? Request (global::Com.Obnenix.Auth.Network.IAuthorizedRequest? request, global::Com.Obnenix.Network.Response.ResponseStringConverter? responseStringConverter, global::Com.Obnenix.Network.Callback.ResponseCallback? responseCallback);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='AuthNetworkService']/method[@name='requestList' and count(parameter)=2 and parameter[1][@type='com.obnenix.auth.network.AuthorizedRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter']]"
		[Register ("requestList", "(Lcom/obnenix/auth/network/AuthorizedRequest;Lcom/obnenix/network/response/ResponseStringConverter;)Ljava/util/List;", "GetRequestList_Lcom_obnenix_auth_network_AuthorizedRequest_Lcom_obnenix_network_response_ResponseStringConverter_Handler:Com.Obnenix.Auth.Network.IAuthNetworkServiceInvoker, Com.Obnenix.Sdk.Auth")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		global::System.Collections.IList? RequestList (global::Com.Obnenix.Auth.Network.IAuthorizedRequest? request, global::Com.Obnenix.Network.Response.ResponseStringConverter? responseStringConverter);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='AuthNetworkService']/method[@name='requestList' and count(parameter)=3 and parameter[1][@type='com.obnenix.auth.network.AuthorizedRequest'] and parameter[2][@type='com.obnenix.network.response.ResponseStringConverter'] and parameter[3][@type='com.obnenix.network.callback.ResponseCallback']]"
		[Register ("requestList", "(Lcom/obnenix/auth/network/AuthorizedRequest;Lcom/obnenix/network/response/ResponseStringConverter;Lcom/obnenix/network/callback/ResponseCallback;)Ljava/util/concurrent/Future;", "GetRequestList_Lcom_obnenix_auth_network_AuthorizedRequest_Lcom_obnenix_network_response_ResponseStringConverter_Lcom_obnenix_network_callback_ResponseCallback_Handler:Com.Obnenix.Auth.Network.IAuthNetworkServiceInvoker, Com.Obnenix.Sdk.Auth")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		global::Java.Util.Concurrent.IFuture? RequestList (global::Com.Obnenix.Auth.Network.IAuthorizedRequest? request, global::Com.Obnenix.Network.Response.ResponseStringConverter? responseStringConverter, global::Com.Obnenix.Network.Callback.ResponseCallback? responseCallback);

	}
}
