/*
 * Declares native buffer value types in namespace std, plus NativeBufferU and NativeBufferT at
 * global scope, each with a static CopyFrom taking destination then source pointers. The H, E and
 * N types forward the copy to the matching MainModule helper, and NativeBufferH also forwards
 * Destroy; the other types' CopyFrom bodies are empty.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using MainModule = Module1;

namespace std
{
	/// <summary>
	/// Fixes the struct at 28 bytes, so sizeof and pointer arithmetic on NativeBufferH* use 28
	/// bytes although no fields are declared.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size=28)]
	[MiscellaneousBits(64)]
	internal struct NativeBufferH
	{
		/// <summary>
		/// Destination comes first, the same order CopyNativeBufferH receives.
		/// </summary>
		public static unsafe void CopyFrom( NativeBufferH* dt_dest, NativeBufferH* dt_src )
			{ MainModule.CopyNativeBufferH(dt_dest, dt_src); }
		public static unsafe void Destroy( 	
			NativeBufferH* dt_dest
			)
			{ MainModule.DestroyNativeBufferH(dt_dest); }
	}
}

namespace std
{
	[MiscellaneousBits(64)]
	internal struct NativeBufferE
	{
		public static unsafe void CopyFrom( NativeBufferE* dt_dest, NativeBufferE* dt_src )
			{ MainModule.CopyNativeBufferE(dt_dest, dt_src); }
	}
}

namespace std
{
	[MiscellaneousBits(64)]
	internal struct NativeBufferO
	{
		public static unsafe void CopyFrom( NativeBufferO* dt_dest, NativeBufferO* dt_src ) 
			{ }
	}
}

namespace std
{
	[MiscellaneousBits(64)]
	internal struct NativeBufferW
	{
		public static unsafe void CopyFrom( NativeBufferW* dt_dest, NativeBufferW* dt_src ) 
			{ }
	}
}

namespace std
{
	[MiscellaneousBits(64)]
	internal struct NativeBufferF
	{
		public static unsafe void CopyFrom( NativeBufferF* dt_dest, NativeBufferF* dt_src ) 
			{ }
	}
}

namespace std
{
	[MiscellaneousBits(64)]
	internal struct NativeBufferN
	{
		public static unsafe void CopyFrom( NativeBufferN* dt_dest, NativeBufferN* dt_src )
			{ MainModule.CopyNativeBufferN(dt_dest, dt_src); }
	}
}

namespace std
{
	[MiscellaneousBits(64)]
	internal struct NativeBufferR
	{
		public static unsafe void CopyFrom( NativeBufferR* dt_dest, NativeBufferR* dt_src ) 
			{ }
	}
}

[MiscellaneousBits(64)]
internal struct NativeBufferU
{
	public static unsafe void CopyFrom( NativeBufferU* dt_dest, NativeBufferU* dt_src ) 
		{ }
}

namespace std
{
	[MiscellaneousBits(64)]
	internal struct NativeBufferG
	{
		public static unsafe void CopyFrom( NativeBufferG* dt_dest, NativeBufferG* dt_src ) 
			{ }
	}
}

[MiscellaneousBits(64)]
internal struct NativeBufferT
{
	public static unsafe void CopyFrom( NativeBufferT* dt_dest, NativeBufferT* dt_src ) 
		{ }
}
