/*
 * Decompresses a whole gzip byte array into a new array. It reads the SharpZipLib gzip stream in
 * 4096-byte chunks until Read returns 0.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.GZip;


/// <summary>
/// 压缩工具辅助类。
/// </summary>
public class ZipHelper
{   
	/// <summary>
	/// 解压缩字节数组。
	/// </summary>
	/// <returns>The decompress.</returns>
	/// <param name="press">Press.</param>
	public static byte[] DeCompress(Byte[] press)
	{  
		MemoryStream ms = new MemoryStream(press);
		GZipInputStream gzip = new GZipInputStream(ms);   
		MemoryStream ms1 = new MemoryStream();
		
		
		try
		{
			int Length = 0;  
			byte[] bTestRowData = new byte[4096];
			while ((Length = gzip.Read(bTestRowData, 0, bTestRowData.Length)) != 0) 
			{  
				ms1.Write(bTestRowData, 0, Length);  
			}  
			byte[] general = ms1.ToArray();
			
			return general;
		}
		finally
		{
			// This runs on both return and exception, such as malformed gzip data, and releases
			// all three streams.
			ms.Dispose();
			ms1.Dispose();
			gzip.Dispose();
		}
	}
}
