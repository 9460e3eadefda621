using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
 public delegate bool FUNC(string name, string func, string[] para);
namespace CStock
{
    public enum QuanType
    {
        qsNone,//不复权
        qsBefore,//前复权
        qsBack,//后复权
    }
    public enum DateType
    {
        Montyly,
        Daily,
        Hourly,
        Minutely,
        Secondly
    }
  
    /// <summary>
    /// Pack = 1 drops all padding, so field order and sizes must match the native record byte for
    /// byte; reordering, inserting or retyping any field shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GPINFO
    {

        public UInt16 time;
        /// <summary>
        /// With the default ANSI charset, a char field marshals as one byte, not the two it takes
        /// in managed memory.
        /// </summary>
        public char fmark;
        public char ftype;
        /// <summary>
        /// A ByValArray must hold at least SizeConst elements when marshaled to native memory, so
        /// allocate exactly 6 bytes here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 6)]
        public byte[] code;
        public float prev_close;
        public float open;
        public float high;
        public float low;
        public float close;
        public float vol;
        public float amount;
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R4, SizeConst = 10)]
        public float[] MovingAverage3;
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R4, SizeConst = 10)]
        public float[] MovingAverage4;
        public int t1;
        public int t2;
        public float mai4pan;
        public float mai3pan;

        public float xl;
        public char Flag;
        

    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ZSINFO
    {
        public UInt16 time;
        public char fmark;
        public char ftype;
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 6)]
        public byte[] code;
        public float prev_close;
        public float open;
        public float high;
        public float low;
        public float close;
        
        public float vol;
        public float amount;
        public int Reserved1;
        public int Reserved2;
        public float mai4pan;
        public float mai3pan;
        public int nums;
        public int ups;
        public int downs;
        /// <summary>
        /// The 16 floats occupy 64 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R4, SizeConst = 16)]
        public float[] tt;

        public float xs1; 
        public float xs2;
        
        public char Flag;
    
    }
}
