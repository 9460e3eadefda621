using System;
using System.Runtime.InteropServices;

namespace CStock
{
	/// <summary>
	/// StkDLL.dll C 语言内部结构 GPINFO 的 CSharp 映射
	/// Sequential layout with Pack=1 means field order and size must match the native GPINFO
	/// exactly; inserting, removing or reordering any field shifts every later offset read from
	/// the library.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct GPINFO
	{
		/// <summary>
		/// 时间(分)
		/// </summary>
		public ushort time;  
		/// <summary>
		/// 标志
		/// Char marshals as one byte under the default ANSI charset, so fmark, ftype and c each
		/// take a single byte.
		/// </summary>
		public Char fmark;
		/// <summary>
		/// 种类
		/// </summary>
		public Char ftype;   
		/// <summary>
		/// 证券代码
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=6)] 
		public byte[] code;
		/// <summary>
		/// 昨收
		/// </summary>
		public float  prev_close;  
		/// <summary>
		/// 今开
		/// </summary>
		public float  open; 
		/// <summary>
		/// 最高
		/// </summary>
		public float  high; 
		/// <summary>
		/// 最低
		/// </summary>
		public float  low;  
		/// <summary>
		/// 现价
		/// </summary>
		public float  close;   
		/// <summary>
		/// 总量
		/// </summary>
		public float  vol;  
		/// <summary>
		/// 额
		/// </summary>
		public float  amount;  
		/// <summary>
		/// 买价
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=10)] 
		public float[] mai3;   
		/// <summary>
		/// 买量
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=10)] 
		public float[] mai4;   
		/// <summary>
		/// 买卖总数
		/// </summary>
		public int   t1;   
		/// <summary>
		/// 买卖总数
		/// </summary>
		public int   t2;   
		public float mai4pan;
		public float mai3pan;
		public float xl;  // 流通盘  ( 暂存 )
		/// <summary>
		/// Keep c as the last field; the native record ends here and changing it alters the total
		/// size.
		/// </summary>
		public Char  c;		// 尾数		( 不可改动 )
	}
}
