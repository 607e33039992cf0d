/*
 * Builds the computer name with a two-character prefix in a new string by unsafe copying; an empty
 * name comes back unchanged.
 */
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace LorviTro.Sys
{
	[SuppressUnmanagedCodeSecurity]
	public static partial class Info
	{
		[DllImport("kernel32.dll", SetLastError = false, CharSet = CharSet.Ansi, EntryPoint = "GetComputerNameA", ExactSpelling = true)]
		private unsafe static extern int GetComputerNameA([Out] byte* nameBuffer, [In, Out] int* bufferSize);

		private static string computerName;

		public unsafe static string ComputerNameSlash
		{
			get
			{
				string computerName = ComputerName;
				int len = computerName.Length;
				if (len != 0)
				{
					// The result is two chars longer: one int write fills chars 0 and 1 from the
					// constant, then the loop copies the name from index 2 on, so a 4-char name
					// gives 6 chars.
					string sret = Mutables.Create(len + 2);
					fixed (char* psRet = sret, pName = computerName)
					{
						*((int*)psRet) = 6029404;
						int i = 0;
						do
						{
							psRet[i + 2] = pName[i];
						}
						while ((++i) != len);
					}
					return sret;
				}
				return computerName;
			}
		}
	}
}
