using System;
using System.Runtime.InteropServices;

namespace CStock
{
	/// <summary>
	/// StkDLL.dll C 语言内部结构 ZSINFO 的 CSharp 映射
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct ZSINFO
	{
		public ushort time;   // 时间(分)
		public Char  fmark;	// 标志
		public Char  ftype;	// 种类
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=6)] 
		public byte[] code;	// 证券代码
		public float prev_close;		// 昨收
		public float open;  // 今开
		public float high;  // 最高
		public float low;   // 最低
		public float close;    // 现价
		public float vol;   // 总量
		public float amount;  // 额
		public int   t1;    // 买卖总数
		public int   t2;	// 买卖总数
		/// <summary>
		/// Field order mirrors the native ZSINFO record; the two pan values sit before nums and
		/// must keep this position.
		/// </summary>
		public float mai4pan;
		public float mai3pan;
		public int   nums;   // 品种个数
		public int 	 ups;    // 上涨
		public int	 downs;  // 下跌

		/// <summary>
		/// Both fixed arrays must hold exactly SizeConst elements when marshalled back, or
		/// marshalling fails.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=16)] 
		public float[] tt;			// 保留

		public float xs1; // 小数位数(除)
		public float xs2; // 小数位数(乘)

		/// <summary>
		/// Must stay last; it closes the native record.
		/// </summary>
		public Char  c;		// 尾数		( 不可改动 )
	}
}
