using System;
using System.Runtime.InteropServices;

public class NetVerify
{
	/// <summary>
	/// Shared by every call; while false, Verify_Encode and Verify_Decode hand back the caller's
	/// own array untouched.
	/// </summary>
	private static bool m_NeedVerify;

	public static bool NeedVerify
	{
		get
		{
			return m_NeedVerify;
		}
		set
		{
			m_NeedVerify = value;
			// Runs on every assignment, even when the value is unchanged, so toggling restarts the
			// Verify state.
			Verify_Reset();
		}
	}

	public static void Verify_Reset()
	{
		Verify.Verify_Reset();
	}

	public static bool Verify_SetCode(int ver, short code)
	{
		return Verify.Verify_SetCode(ver, code);
	}

	public static byte[] Verify_Encode(int index, byte[] buff, int size)
	{
		if (!m_NeedVerify)
		{
			return buff;
		}
		// Verify writes size output bytes into this unmanaged block; they are copied into a fresh
		// managed array before the block is freed.
		IntPtr ptr = Marshal.AllocHGlobal(size);
		Verify.Verify_Encode(index, buff, size, ptr);
		byte[] data = new byte[size];
		Marshal.Copy(ptr, data, 0, size);
		Marshal.FreeHGlobal(ptr);
		return data;
	}

	public static byte[] Verify_Decode(int index, byte[] buff, int size)
	{
		if (!m_NeedVerify)
		{
			return buff;
		}
		IntPtr ptr = Marshal.AllocHGlobal(size);
		Verify.Verify_Decode(index, buff, size, ptr);
		byte[] data = new byte[size];
		Marshal.Copy(ptr, data, 0, size);
		Marshal.FreeHGlobal(ptr);
		return data;
	}
}
