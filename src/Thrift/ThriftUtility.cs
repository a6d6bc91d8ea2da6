using System.IO;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift
{
	/// <summary>
	/// Provides utility methods for saving and loading Thrift objects.
	/// </summary>
	public class ThriftUtility
	{
		/// <summary>
		/// Secure mode
		/// </summary>
		public enum SecureMode
		{
			Default,
			None
		}

		/// <summary>
		/// Attempts to load a file that contains Thrift serialized data, compact protocol.
		/// <para />
		/// The string that is returned is an error message and is null when successful.
		/// </summary>
		public static string Load<T>(byte[] content, string logFilename, out T target, SecureMode secured = SecureMode.Default) where T : class, TBase, new()
		{
			try
			{
				target= new T();
				target.Read(new TCompactProtocol(new TMemoryBuffer(content, secured != SecureMode.None)));
				return null;
			}
			catch(System.Exception ex)
			{
				target = null;
				return string.Format("Could not decompress datafile from {0}. {1}", logFilename, ex);
			}
		}

		public static string Load<T>(string path, string logFilename, out T target, SecureMode secured = SecureMode.Default) where T : class, TBase, new()
		{
			try
			{
				// Read errors get their own message. Decode errors come back from the byte
				// overload unchanged.
				var bytes = File.ReadAllBytes(path);
				return Load<T>(bytes, logFilename, out target, secured);
			}
			catch(System.Exception ex)
			{
				target = null;
				return string.Format("Could not load datafile from {0}. {1}", logFilename, ex);
			}
		}

		/// <summary>
		/// Attempts to save an object into Thrift serialized data, compact protocol.
		/// <para />
		/// The string that is returned is an error message and is null when successful.
		/// </summary>
		public static string Save<T>(T source, string logFilename, out byte[] bytes, SecureMode secured = SecureMode.Default) where T : TAbstractBase
		{
			try
			{
				bytes = TMemoryBuffer.SerializeCompact(source);
				// SecureMode.None writes the plain compact bytes, and Load must then be given None
				// as well.
				if(secured==SecureMode.Default)
				{
					Obfuscate(bytes);
				}
				return null;
			}
			catch(System.Exception ex)
			{
				bytes = null;
				return string.Format("Failed to compress data for {0}. {1}", logFilename, ex);
			}
		}

		public static string SaveTo<T>(T source, string logFilename, string targetDiskFile, SecureMode secured = SecureMode.Default) where T : TAbstractBase
		{
			try
			{
				byte[] bytes;
				// Serialization errors are returned as they are, and nothing is written to disk.
				string error = Save(source, logFilename, out bytes, secured);
				if(error!=null)
				{
					return error;
				}
				File.WriteAllBytes(targetDiskFile, bytes);
				return null;
			}
			catch(System.Exception ex)
			{
				return string.Format("Failed to save data for {0}. {1}", logFilename, ex);
			}
		}

		/// <summary>
		/// XOR with one constant byte is its own inverse, so running it twice restores the input.
		/// It changes the array in place, and an empty array is left as it is.
		/// </summary>
		public static void Obfuscate(byte[] bytes)
		{
			// do a simple Xor to obfuscate it
			for(int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = (byte)(bytes[i] ^ (byte)0x5b);
			}
		}
	}
}
