/*
 * Exposes functions of Quicker.dll to managed code through P/Invoke, grouped into I/O-point
 * access, Modbus coil and register access, and a user share area. Nearly every member is an extern
 * import that takes an address and returns a byte, and the getters hand back their readings
 * through out parameters. UserShare adds managed wrappers: the string accessors forward to imports
 * suffixed _for_Soft_GRAF, and UserGetReg_Short reads through a private generic register import
 * and folds the result into a signed 16-bit range.
 */
using System.Runtime.InteropServices;

namespace Quicker
{
    // 闪电网络通信DLL的函数库
    #region "IO口 操作函数"
    public class QuickerIO
    {
        private byte[] iRecv = new byte[32];
        [DllImport("Quicker.dll")]
        public static extern byte GetDIO( ushort iMBAddr, out byte iRecv, byte iAttribute );

        //在浮点型数据尾加 _Float
        [DllImport("Quicker.dll")]
        public static extern byte GetAIO_Float(ushort iMBAddr, out float fRecv, byte iAttribute);
        /// <summary>
        /// The analog getters differ only in the C# type of their out parameter (float, short,
        /// long, ushort, ulong), so the caller picks the variant that matches the point's data
        /// format.
        /// </summary>
        [DllImport("Quicker.dll")]
        public static extern byte GetAIO_Short(ushort iMBAddr, out short fRecv, byte iAttribute);
        [DllImport("Quicker.dll")]
        public static extern byte GetAIO_Long(ushort iMBAddr, out long fRecv, byte iAttribute);
        [DllImport("Quicker.dll")]
        public static extern byte GetAIO_Word(ushort iMBAddr, out ushort fRecv, byte iAttribute);
        [DllImport("Quicker.dll")]
        public static extern byte GetAIO_DWord(ushort iMBAddr, out ulong fRecv, byte iAttribute);
        ////////////////////////////////////////////////////////////////////////////////////////////////////       

        [DllImport("Quicker.dll")]
        public static extern byte SetDO( ushort iMBAddr, byte iSend );

        [DllImport("Quicker.dll")]
        public static extern byte SetAO_Float( ushort iMBAddr, out float iSend );
        [DllImport("Quicker.dll")]
        public static extern byte SetAO_Short(ushort iMBAddr, out short iSend);
        [DllImport("Quicker.dll")]
        public static extern byte SetAO_Long(ushort iMBAddr, out long iSend);
        [DllImport("Quicker.dll")]
        public static extern byte SetAO_Word(ushort iMBAddr, out ushort iSend);
        [DllImport("Quicker.dll")]
        public static extern byte SetAO_DWord(ushort iMBAddr, out ulong iSend);
    }
    #endregion

    #region "Modbus 操作函数 --用户自由发送数据"
    /// <summary>
    /// Setters take the value directly and getters return it through out, and all four pass a
    /// trailing attribute byte after the Modbus address.
    /// </summary>
    public class Modbus
    {
        /*----------------------------------------------------------------------
         *函数名: MBSetCoil
       输入值：iMBAddress       指定MODBUS地址
               iStatus          设置成0或1
               iAttr            用于保留  恒等于0---------
             */

        //MODBUS协议: 设置Coil 值
        [DllImport("Quicker.dll")]
        public static extern byte MBSetCoil(ushort iMBAddress, byte iStatus, byte iAttr );

        //MODBUS协议: 读取Coil 值
        [DllImport("Quicker.dll")]
        public static extern byte MBGetCoil(ushort iMBAddress, out byte iStatus, byte iAttr);
		
		//MODBUS协议: 设置Reg 值
        [DllImport("Quicker.dll")]
		public static extern byte  MBSetReg(ushort iMBAddress,short iStatus, byte iAttr);
		
 		//MODBUS协议: 读取Reg 值
        [DllImport("Quicker.dll")]
		public static extern byte  MBGetReg(ushort iMBAddress,out short iStatus, byte iAttr);
    }
    #endregion

    #region "UserShare 操作函数 --用户共享数据区"
    public class UserShare
    {
        private char[] cSetStr = new char[256];
        private byte[] cGetStr = new byte[256];

        //设置用户自定义地址的值
        [DllImport("Quicker.dll")]
        public static extern byte UserSetCoil(ushort iUserAddress, byte iStatus);

        [DllImport("Quicker.dll")]
        public static extern byte UserGetCoil(ushort iUserAddress, out byte iStatus);
        [DllImport("Quicker.dll")]
        public static extern byte UserSetReg_Str_for_Soft_GRAF(ushort addr, byte[] msg);
        [DllImport("Quicker.dll")]
        public static extern byte UserGetReg_Str_for_Soft_GRAF(ushort addr, byte[] msg);
        /// <summary>
        /// Passes the caller's array straight to the native import, so the caller decides its
        /// length and contents; UserGetReg_Str likewise hands over a caller-allocated array for the
        /// native side to fill.
        /// </summary>
        public static byte UserSetReg_Str(ushort iUserAddress, byte[] cSetStr)
        {
            return UserSetReg_Str_for_Soft_GRAF(iUserAddress, cSetStr);
        }
        public static byte UserGetReg_Str(ushort iUserAddress, byte[] cGetStr)
        {
            return UserGetReg_Str_for_Soft_GRAF(iUserAddress, cGetStr);
        }

        [DllImport("Quicker.dll")]
        private static extern byte UserSetReg(ushort iUserAddress, out long  iStatus, byte iDType);
        [DllImport("Quicker.dll")]
        private static extern byte UserGetReg(ushort iUserAddress, out long  iStatus, byte iDType);

         [DllImport("Quicker.dll")]
        public static extern byte UserSetReg_Float(ushort iUserAddress, out float iStatus );
         [DllImport("Quicker.dll")]
        public static extern byte UserGetReg_Float(ushort iUserAddress, out float iStatus );
         [DllImport("Quicker.dll")]
         public static extern byte UserSetReg_Short(ushort iUserAddress, out int iStatus);
         [DllImport("Quicker.dll")]
         public static extern byte UserSetReg_Long(ushort iUserAddress, out int iStatus);
         [DllImport("Quicker.dll")]
         public static extern byte UserGetReg_Long(ushort iUserAddress, out int iStatus);
         /// <summary>
         /// Works around a signed read: the value comes back as a long and is then reinterpreted as
         /// 16-bit two's complement. For example, a raw 65535 becomes 65535 - 65536 = -1, a raw
         /// 32768 becomes -32768, and 32767 or less passes through unchanged.
         /// </summary>
         public static byte UserGetReg_Short(ushort iUserAddress, out int iStatus)
         {
             long iTemp = 0;

             // Passes 0 as the data-type byte, and the returned byte is handed back as-is while
             // iStatus is still assigned.
             byte iRet = UserGetReg(iUserAddress, out iTemp, 0);

             // short.MaxValue is 32767, so only raw values from the upper half of the 16-bit range
             // are shifted down by 65536.
             if (iTemp > short.MaxValue)
                 iTemp = iTemp - 65536;

             iStatus = (int)iTemp;
             return iRet;
         }
    }
    #endregion
}
