/*
 * Declares Quicker.dll imports that start the runtime with a mode byte, stop it, and query its
 * version, each returning a single byte.
 */
using System.Runtime.InteropServices;
namespace Quicker
{
   public class System
   { 
      #region "==================================系统相关=================================="
      //启动Quicker
      [DllImport("Quicker.dll")]
	  public static extern byte StartQuicker(byte iMode);

      //停止Quicker
      [DllImport("Quicker.dll")]
	  public static extern byte  StopQuicker();

      //获取DLL版本号
      [DllImport("Quicker.dll")]
      public static extern byte GetVersion();
      #endregion
   }
}
