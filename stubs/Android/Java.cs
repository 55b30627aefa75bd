// Stand-in for the Java runtime classes the game calls through Xamarin's bindings (Java.IO,
// Java.Lang, Java.Security): files, exceptions, memory figures and SHA digests, on .NET's own.
using System.IO;
using System.Security.Cryptography;

namespace Java.IO
{
	public class File
	{
		public File(string pathname) { AbsolutePath = Path.GetFullPath(pathname); }
		public File(string parent, string child) : this(Path.Combine(parent, child)) { }

		public string AbsolutePath { get; }

		public bool Exists() => Directory.Exists(AbsolutePath) || System.IO.File.Exists(AbsolutePath);

		/// <summary>
		/// Returns true even when the directory already existed, unlike Java, whose mkdirs gives
		/// false then.
		/// </summary>
		public bool Mkdirs() => Directory.CreateDirectory(AbsolutePath).Exists;
	}
}

namespace Java.Lang
{
	public class Exception : System.Exception
	{
		public Exception(string message) : base(message) { }

		public void PrintStackTrace() { System.Console.Error.WriteLine(this); }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException(string message) : base(message) { }
	}

	public class Runtime
	{
		public static Runtime GetRuntime() => new Runtime();

		public long TotalMemory() => System.GC.GetGCMemoryInfo().TotalCommittedBytes;

		public long FreeMemory() => TotalMemory() - System.GC.GetTotalMemory(false);
	}
}

namespace Java.Security
{
	public class NoSuchAlgorithmException : Java.Lang.Exception
	{
		public NoSuchAlgorithmException(string message) : base(message) { }
	}

	public class MessageDigest
	{
		readonly HashAlgorithm _algorithm;

		MessageDigest(HashAlgorithm algorithm) { _algorithm = algorithm; }

		/// <summary>
		/// Only SHA and SHA-1 are known here; Java on Android also provides others, such as MD5 and
		/// SHA-256.
		/// </summary>
		public static MessageDigest GetInstance(string algorithm) =>
			algorithm == "SHA" || algorithm == "SHA-1" ? new MessageDigest(SHA1.Create()) : throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");

		public void Update(byte[] input) { _algorithm.TransformBlock(input, 0, input.Length, null, 0); }

		public byte[] Digest()
		{
			_algorithm.TransformFinalBlock(new byte[0], 0, 0);
			return _algorithm.Hash;
		}
	}
}
