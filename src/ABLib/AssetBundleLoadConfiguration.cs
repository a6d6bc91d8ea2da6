/*
 * Central static settings for asset bundle loading: per-platform folder and manifest names, names
 * and compression flags of the manifest and index files, and where the embedded bundle cache lives
 * under StreamingAssets. The platform-dependent properties resolve Application.platform on every
 * read through GetPlatformFolderForAssetBundles. The simulation and local-file switches always
 * read false, and their setters throw the assigned value away.
 */
using System.IO;
using UnityEngine;

namespace BridaFen.ABLib
{
	public class AssetBundleLoadConfiguration
	{
		public const string kSimulateAssetBundlesMenu = "BridaFen/ABLib/Simulate AssetBundles";
		public const string kUseLocalFilesMenu = "BridaFen/ABLib/Use Local Files";

		// Deprecated
		[System.Obsolete("Use kUseLocalFilesMenu instead")]
		public const string kLocalAssetBundlesMenu = "BridaFen/ABLib/Use Local Files";

		public static bool SimulateAssetBundleInEditor {
			get {
				return false;
			}
			set {}
		}

		// Deprecated
		[System.Obsolete("Use UseLocalFiles instead")]
		public static bool LocalAssetBundles {
			get {
				return UseLocalFiles;
			}
			set {
				UseLocalFiles = value;
			}
		}

		public static bool UseLocalFiles {
			get {
				return false;
			}
			set {}
		}

		/// <summary>
		/// Resolved from Application.platform on every read: in the Windows editor this gives
		/// "Windows", and on a platform not listed below it is null.
		/// </summary>
		public static string PlatformFolderForAssetBundles
		{
			get {
				return GetPlatformFolderForAssetBundles(Application.platform);
			}
		}

		public static string ManifestAssetBundleName
		{
			get {
				return GetUnityManifestAssetBundleName(Application.platform);
			}
		}

		/// <summary>
		/// Maps a platform to its bundle folder name. The editor and player of one OS share a
		/// folder, so WindowsEditor and WindowsPlayer both give "Windows". Any unlisted platform
		/// returns null, which callers that build paths from it must handle.
		/// </summary>
		public static string GetPlatformFolderForAssetBundles(RuntimePlatform platform) {
		switch (platform) {
			case RuntimePlatform.Android:
				return "Android";
			case RuntimePlatform.IPhonePlayer:
				return "iOS";
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				return "WebPlayer";
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
				return "Windows";
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
				return "OSX";
			default:
				return null;
		   }
		}

		/// <summary>
		/// The manifest bundle is named after the platform folder, so both lookups return the same
		/// string, including null for unlisted platforms.
		/// </summary>
		public static string GetUnityManifestAssetBundleName(RuntimePlatform platform) {
			return GetPlatformFolderForAssetBundles(platform);
		}

		public static string ManifestFileName
		{
			get {
				return "Manifest.bytes";
			}
		}
		public static bool ManifetFileCompressed {
			get {
				return true;
			}
		}
		public static string IndexFileName {
			get {
				return "AssetBundle.index";
			}
		}
		public static bool IndexFileCompressed {
			get {
				return true;
			}
		}
		public static string EmbeddedAssetBundleCacheBaseDirectory {
			get {
				return Path.Combine(Application.streamingAssetsPath, "AssetBundles");
			}
		}
		public static string EmbeddedAssetBundleCacheIndexFileName {
			get {
				return "Cache.index";
			}
		}
		/// <summary>
		/// With a StreamingAssets path P this gives P/AssetBundles/Cache.index, joined with the
		/// platform's path separator.
		/// </summary>
		public static string EmbeddedAssetBundleCacheIndexFilePath {
			get {
				return Path.Combine(EmbeddedAssetBundleCacheBaseDirectory, EmbeddedAssetBundleCacheIndexFileName);
			}
		}
		public static bool IsEmbeddedAssetBundleCacheIndexFileCompressed {
			get {
				return true;
			}
		}
	}
}
