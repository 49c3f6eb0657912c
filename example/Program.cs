/*
 * Starts Quicker, writes and reads back one value in each area (digital output, analog float,
 * Modbus register, user-share string and short), printing every call's return code next to the
 * value read, then stops Quicker.
 */
using Quicker;

Console.WriteLine($"StartQuicker: {Quicker.System.StartQuicker(0)}, version {Quicker.System.GetVersion()}");

Console.WriteLine($"SetDO(1, 1): {QuickerIO.SetDO(1, 1)}; GetDIO(1): {QuickerIO.GetDIO(1, out byte di, 0)}, read {di}");

float ao = 3.75f;
Console.WriteLine($"SetAO_Float(10, 3.75): {QuickerIO.SetAO_Float(10, out ao)}; GetAIO_Float(10): {QuickerIO.GetAIO_Float(10, out float ai, 0)}, read {ai}");

Console.WriteLine($"MBSetReg(20, -300): {Modbus.MBSetReg(20, -300, 0)}; MBGetReg(20): {Modbus.MBGetReg(20, out short reg, 0)}, read {reg}");

byte[] text = "hello Quicker\0"u8.ToArray(), read = new byte[256];
// The read buffer is decoded only up to its first zero byte, which the NUL written at the end of
// text marks as the string's end.
Console.WriteLine($"UserSetReg_Str(0, \"hello Quicker\"): {UserShare.UserSetReg_Str(0, text)}; UserGetReg_Str(0): {UserShare.UserGetReg_Str(0, read)}, read \"{System.Text.Encoding.ASCII.GetString(read, 0, Array.IndexOf(read, (byte)0))}\"");

int sh = -42;
Console.WriteLine($"UserSetReg_Short(200, -42): {UserShare.UserSetReg_Short(200, out sh)}; UserGetReg_Short(200): {UserShare.UserGetReg_Short(200, out int shRead)}, read {shRead}");

Console.WriteLine($"StopQuicker: {Quicker.System.StopQuicker()}");
