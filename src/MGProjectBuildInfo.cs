using UnityEngine;

#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

/// <summary>
/// Project build info.
/// 
/// Contains versions of the application and other 
/// information about the build.
/// </summary>
public class MGProjectBuildInfo : ScriptableObject {
	
#region Public constants

	public const string ASSET_NAME = "ProjectBuildInfo";
	public const string ASSET_PATH = "Assets/_Project/Resources/" + ASSET_NAME + ".asset";
	
	public const string BUNDLES_PATH = "/Bundles";
	
#endregion

#region Editor serialized fields
	
	
	[Range( 0, 9 )]
	[SerializeField] int minorVersion;
	
	[Range( 0, 9 )]
	[SerializeField] int buildVersion = 0;
	[SerializeField] int buildVersionCode = 0;
	
	
	[Header( "Version" )]
	[SerializeField] int majorVersion = 1;
	
	public string appName = "app";
	
	[Header( "Bundles" )]
	
	[SerializeField] bool useExternalScenes = false;
	[SerializeField] string[] externalScenes;
	
	[SerializeField] string externalAppUrl = "http://";
	
#endregion
	
	static MGProjectBuildInfo _current = null;
    public static MGProjectBuildInfo current {
        get {
            if (_current == null) {
                _current = Resources.Load( ASSET_NAME, typeof( MGProjectBuildInfo ) ) as MGProjectBuildInfo;
                
                if (_current == null) {
                    _current = CreateInstance<MGProjectBuildInfo>();
                    _current.name = ASSET_NAME;
                }
            }
            return _current;
        }
    }
	
	
	#region external scenes and external lib
	
	public void SetExternalScenes( string[] scenes ) {
		if ( scenes == null )
			return;
		
		externalScenes = scenes;
	}
	
	public string[] GetExternalScenes() {
		return externalScenes;
	}
	
	public bool SceneIsExternal( string sceneName ) {
		if ( !useExternalScenes )
			return false;

		if ( externalScenes.Length <= 0 )
			return false;
			
		for ( int i = 0; i < externalScenes.Length; ++i ) {
			if ( externalScenes[ i ] == sceneName )
				return true;
		}
		
		return false;
	}
	
	public string GetExternalAppUrl() {
		return externalAppUrl + GetFullAppName() + "/";
	}
	
	public string GetExternalSceneUrl( string sceneName ) {
		return externalAppUrl + GetFullAppName() + BUNDLES_PATH + "/" + sceneName + ".unity3d";
	}
	
	#endregion
	
	#region versions
	
	public int BuildVersion {
		get { return buildVersion; }
	}
	
	public int BuildVersionCode {
		get { return buildVersionCode; }
	}
	
	/// <summary>
	/// Update BundleVersion and AssetBundleVersion. 
	/// Call it before build complete 
	/// </summary>
	public void UpdateBuildVersion() {
		if ( buildVersion < 9 )
			buildVersion += 1;
		else
			IncMinorVersion();
		
		UpdateBuildVersionCode();
	}
	
	/// <summary>
	/// Update only BundleVersionCode.
	/// </summary>
	public void UpdateBuildVersionCode() {
		// Minutes since 2000 fit an int, as the yyMMddHHmm date does not from 2022 on.
		buildVersionCode = (int)( System.DateTime.UtcNow - new System.DateTime( 2000, 1, 1 ) ).TotalMinutes;
	}
	
	public void IncMinorVersion() {
		if ( minorVersion < 9 ) {
			minorVersion += 1;
			buildVersion = 0;
		}
		else 
			IncMajorVersion();
	}
	
	public void IncMajorVersion() {
		majorVersion += 1;
		minorVersion = 0;
		UpdateBuildVersion();
	}
	
	#endregion
	
#region MonoBehaviour lifycle
	void OnEnable() {
		if ( minorVersion < 0 )
			minorVersion = 0;
		if ( majorVersion < 0 )
			majorVersion = 0;
		if ( buildVersion < 0 )
			buildVersion = 1;
		
		if ( string.IsNullOrEmpty( appName ) )
			appName = "app";
	}
#endregion
	
	public string GetShortVersionString() {
		return majorVersion.ToString() + "." + minorVersion.ToString();
	}
	
	public string GetVersionString() {
		return GetShortVersionString() + "." + buildVersion.ToString();
	}
	
	public string GetFullAppName() {
		return appName + "." + GetRuntimePlatformName() + "." + GetVersionString();
	}
	
	public static string GetRuntimePlatformName() {
		string platfName;
		if ( Application.platform == RuntimePlatform.Android )
			platfName = "android";
		else if ( Application.platform == RuntimePlatform.IPhonePlayer )
			platfName = "ios";
		else if ( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor )
			platfName = "windows";
		else if ( Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor )
			platfName = "osx";
		else if ( Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer )
			platfName = "web";
		else
			platfName = "other";
		
		return platfName;
	}
}
