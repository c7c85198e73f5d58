using Android.Runtime;

namespace Com.Obnenix.Auth.Network
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='ApiErrorHandlingService']"
	[Register ("com/obnenix/auth/network/ApiErrorHandlingService", "", "Com.Obnenix.Auth.Network.IApiErrorHandlingServiceInvoker")]
	public partial interface IApiErrorHandlingService : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='ApiErrorHandlingService']/method[@name='shouldRetryAfterTryingRefreshToken' and count(parameter)=0]"
		[Register ("shouldRetryAfterTryingRefreshToken", "()Z", "GetShouldRetryAfterTryingRefreshTokenHandler:Com.Obnenix.Auth.Network.IApiErrorHandlingServiceInvoker, Com.Obnenix.Sdk.Auth")]
		bool ShouldRetryAfterTryingRefreshToken ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.auth.network']/interface[@name='ApiErrorHandlingService']/method[@name='shouldRetryWithApiError' and count(parameter)=1 and parameter[1][@type='com.obnenix.network.response.ApiResponseStatusError']]"
		[Register ("shouldRetryWithApiError", "(Lcom/obnenix/network/response/ApiResponseStatusError;)Z", "GetShouldRetryWithApiError_Lcom_obnenix_network_response_ApiResponseStatusError_Handler:Com.Obnenix.Auth.Network.IApiErrorHandlingServiceInvoker, Com.Obnenix.Sdk.Auth")]
		bool ShouldRetryWithApiError (global::Com.Obnenix.Network.Response.ApiResponseStatusError? apiError);

	}
}
