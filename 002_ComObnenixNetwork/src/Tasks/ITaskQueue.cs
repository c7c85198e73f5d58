namespace Com.Obnenix.Network.Tasks {

// Metadata.xml XPath interface reference: path="/api/package[@name='com.obnenix.network.tasks']/interface[@name='ITaskQueue']"
[global::Android.Runtime.Register("com/obnenix/network/tasks/ITaskQueue", "", "Com.Obnenix.Network.Tasks.ITaskQueueInvoker")]
public partial interface ITaskQueue : global::Android.Runtime.IJavaObject {
	// Metadata.xml XPath method reference: path="/api/package[@name='com.obnenix.network.tasks']/interface[@name='ITaskQueue']/method[@name='addTask' and count(parameter)=1 and parameter[1][@type='com.obnenix.network.tasks.ObnenixResultTask&lt;T&gt;']]"
	[global::Android.Runtime.Register ("addTask", "(Lcom/obnenix/network/tasks/ObnenixResultTask;)Ljava/util/concurrent/Future;", "GetAddTask_Lcom_obnenix_network_tasks_ObnenixResultTask_Handler:Com.Obnenix.Network.Tasks.ITaskQueueInvoker, Com.Obnenix.Sdk.Network")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	global::Java.Util.Concurrent.IFuture AddTask (global::Com.Obnenix.Network.Tasks.ObnenixResultTask task);
}
}
