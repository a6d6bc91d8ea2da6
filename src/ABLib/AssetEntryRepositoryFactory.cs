/*
 * Builds an asset entry repository from a stream, a file or a downloaded payload, gunzipping first
 * when asked. The file and download paths both funnel into the stream overload. The download path
 * reports its outcome only through the callback.
 */
using System;
using System.IO;

using ICSharpCode.SharpZipLib.GZip;
using BridaFen.ABLib.Internal;
using BridaFen.DownloadModule;

namespace BridaFen.ABLib
{
	public static class AssetEntryRepositoryFactory
	{
		/// <summary>
		/// Disposing the readers at the end of either branch also closes the stream passed in, so
		/// the caller cannot reuse it afterwards.
		/// </summary>
		public static IAssetEntryRepository Create(Stream stream, bool compressed) {
			if (compressed)
			{
				using (var gzip = new GZipInputStream(stream))
				using (var reader = new BinaryReader(gzip))
				{
					return AssetEntryRepository.Deserialize(reader);
				}
			}
			else {
				using (var reader = new BinaryReader(stream))
				{
					return AssetEntryRepository.Deserialize(reader);
				}
			}
		}

		public static IAssetEntryRepository Create(string filePath, bool compressed) {
			using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				return AssetEntryRepositoryFactory.Create(fs, compressed);
			}
		}

		public static void Create(IDownloadService downloadService, string baseURL, string fileName, Checksum checksum, int maxTries, bool compressed, Action<Exception, IAssetEntryRepository> callback) {
			var url = string.Format("{0}/{1}", baseURL, fileName);
			var request = downloadService.CreateRequest(url, checksum, uint.MaxValue, DownloadRequestType.Undefined);
			var tries = 0;
			// This is true only for a failed attempt while the count stays below maxTries, and the
			// counter advances only on failures. With maxTries 3, the first and second failures
			// give true and the third gives false.
			request.CompleteAction = (error, payload) => error != null && (++tries) < maxTries;
			request.Completed += (error, payload) => {
				if (error != null)
				{
					if (callback != null) { callback(error, null); }
					return;
				}

				var rawPayload = payload as IRawPayload;
				if (rawPayload == null)
				{
					if (callback != null) { callback(new Exception("Invalid payload!"), null); }
					return;
				}
				var ex = (Exception)null;
				var repository = (IAssetEntryRepository)null;
				try
				{
					using (var ms = new MemoryStream(rawPayload.Raw))
					{
						repository = AssetEntryRepositoryFactory.Create(ms, compressed);
					}
				}
				catch (Exception e)
				{
					// Parse failures are wrapped here. The callback therefore receives either a
					// repository with no error, or an error with no repository.
					ex = new Exception("Unable to parse payload!", e);
				}
				if (callback != null)
				{
					callback(ex, repository);
				}
			};
			downloadService.StartRequest(request);
		}
	}
}
