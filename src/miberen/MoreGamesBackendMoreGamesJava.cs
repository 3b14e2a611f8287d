/*
 * Drives a Java more-games class through static calls keyed by this module's identifier. Init
 * loads the class on every call. It copies the module's backend data into a new java.util.HashMap,
 * one String key and value at a time. It then passes the map, the identifier and the class name to
 * the Java init and returns its result.
 */
using UnityEngine;
using System.Collections.Generic;
using galrerel;

namespace miberen
{
	internal class MoreGamesConnectorJava : MoreGamesConnector
	{
		private AndroidJavaClass mManagerClass = null;
		
		public MoreGamesConnectorJava(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}
		
		public override bool Init()
		{
			mManagerClass = new AndroidJavaClass("com.hg.android.cocos2dx.galrerel.MoreGames");
			
			using (AndroidJavaObject jBackendConfig = new AndroidJavaObject("java.util.HashMap")) {
				// put is looked up once by its JNI signature and reused for every entry. The args
				// array is reused too, and each Java string is disposed right after its put.
				var putMethod = AndroidJNIHelper.GetMethodID(jBackendConfig.GetRawClass(), 
                	"put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
				
				
				object[] args = new object[2];
				foreach (KeyValuePair<string, string>  entity in MoreGamesManager.Instance.GetBackendData(this.ModuleIdentifier)) {
					using (AndroidJavaObject jKey = new AndroidJavaObject("java.lang.String", entity.Key))
					using (AndroidJavaObject jValue = new AndroidJavaObject("java.lang.String", entity.Value)) {
						args[0] = jKey;
						args[1] = jValue;
						AndroidJNI.CallObjectMethod(jBackendConfig.GetRawObject(), 
                                                putMethod,
                                                AndroidJNIHelper.CreateJNIArgArray(args));	
					}
				}
	            // The map is disposed when the using block exits, which happens only after init
	            // has returned.
	            return mManagerClass.CallStatic<bool>("init", ModuleIdentifier, ModuleClass, jBackendConfig);
			}
		}
		

		public override void Dispose()
		{
			mManagerClass.CallStatic("dispose", ModuleIdentifier);
		}
		
		public override void DisplayMoreGames() 
		{
			mManagerClass.CallStatic("displayMoreGames", ModuleIdentifier);
		}
		
		public override void Close()
		{
			mManagerClass.CallStatic("close", ModuleIdentifier);
		}
	}
}
