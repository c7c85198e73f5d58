using Android.Runtime;

namespace Com.Obnenix.Network {

// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.network']/interface[@name='IRequest']"
[global::Android.Runtime.Register("com/obnenix/network/IRequest", "", "Com.Obnenix.Network.IRequestInvoker")]
public partial interface IRequest : global::Android.Runtime.IJavaObject {
	/// <summary>
	/// The Java String returned by getBodyEncoding arrives as a C# string; a Java null stays null.
	/// </summary>
	string BodyEncoding {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='IRequest']/method[@name='getBodyEncoding' and count(parameter)=0]"
		[Register ("getBodyEncoding", "()Ljava/lang/String;", "GetGetBodyEncodingHandler:Com.Obnenix.Network.IRequestInvoker, Com.Obnenix.Sdk.Network")] get;
	}

	/// <summary>
	/// Read-only view bound to the Java getHeaders call; the interface declares no setter, so a
	/// request's headers are fixed by the object that implements it.
	/// </summary>
	global::System.Collections.IDictionary Headers {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='IRequest']/method[@name='getHeaders' and count(parameter)=0]"
		[Register ("getHeaders", "()Ljava/util/Map;", "GetGetHeadersHandler:Com.Obnenix.Network.IRequestInvoker, Com.Obnenix.Sdk.Network")] get;
	}

	/// <summary>
	/// Bound to getMethod; only a getter exists.
	/// </summary>
	string Method {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='IRequest']/method[@name='getMethod' and count(parameter)=0]"
		[Register ("getMethod", "()Ljava/lang/String;", "GetGetMethodHandler:Com.Obnenix.Network.IRequestInvoker, Com.Obnenix.Sdk.Network")] get;
	}

	/// <summary>
	/// Bound to getMultiPartList and exposed as a non-generic list, so its element type is not
	/// checked here.
	/// </summary>
	global::System.Collections.IList MultiPartList {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='IRequest']/method[@name='getMultiPartList' and count(parameter)=0]"
		[Register ("getMultiPartList", "()Ljava/util/List;", "GetGetMultiPartListHandler:Com.Obnenix.Network.IRequestInvoker, Com.Obnenix.Sdk.Network")] get;
	}

	/// <summary>
	/// Bound to getParams with no arguments; like Headers, it is exposed only as a non-generic
	/// dictionary, so keys and values arrive untyped and callers must cast them.
	/// </summary>
	global::System.Collections.IDictionary Params {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='IRequest']/method[@name='getParams' and count(parameter)=0]"
		[Register ("getParams", "()Ljava/util/Map;", "GetGetParamsHandler:Com.Obnenix.Network.IRequestInvoker, Com.Obnenix.Sdk.Network")] get;
	}

	/// <summary>
	/// Bound to getUrl; only a getter exists.
	/// </summary>
	string Url {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network']/interface[@name='IRequest']/method[@name='getUrl' and count(parameter)=0]"
		[Register ("getUrl", "()Ljava/lang/String;", "GetGetUrlHandler:Com.Obnenix.Network.IRequestInvoker, Com.Obnenix.Sdk.Network")] get;
	}

}
}
