// Stand-in for the MD5 library (not rebuilt): hands on to System.Security.Cryptography.
using System;
using System.Collections.Generic;
using System.Text;

namespace MD5
{
	public class MD5
	{
		List<byte> data = new List<byte>();
		byte[] digest;
		public void init() { data.Clear(); digest = null; }
		public void update(char[] input, ulong length) { data.AddRange(Encoding.UTF8.GetBytes(input, 0, (int)length)); }
		public void md5final() { digest = System.Security.Cryptography.MD5.HashData(data.ToArray()); }
		public string toHexString() { return Convert.ToHexStringLower(digest); }
	}
}
