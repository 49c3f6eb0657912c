/*
 * Round-trip tests for the Quicker API: each fact writes through one set call, reads back through
 * the matching get call, and expects return code 0 and the same value. xunit builds a new instance
 * for every fact, so the constructor starts Quicker first; facts that stop it leave the restart to
 * the next constructor.
 */
using Quicker;
using Xunit;

// One class, so that xunit runs these one after another: the stand-in's memory is shared by the run.
public class QuickerTests
{
    public QuickerTests() => Assert.Equal(0, Quicker.System.StartQuicker(0));

    [Fact]
    public void StopRefusesDataCallsUntilStarted()
    {
        Assert.NotEqual(0, Quicker.System.GetVersion());
        // Stopping must succeed and leave data calls failing with a nonzero code until
        // StartQuicker is called again.
        Assert.Equal(0, Quicker.System.StopQuicker());
        Assert.NotEqual(0, QuickerIO.SetDO(1, 1));
        Assert.Equal(0, Quicker.System.StartQuicker(0));
        Assert.Equal(0, QuickerIO.SetDO(1, 1));
    }

    [Fact]
    public void DigitalIO()
    {
        // Writing 1 then 0 shows that the read follows the latest write rather than a value left
        // from before.
        foreach (byte value in new byte[] { 1, 0 })
        {
            Assert.Equal(0, QuickerIO.SetDO(10, value));
            Assert.Equal(0, QuickerIO.GetDIO(10, out byte read, 0));
            Assert.Equal(value, read);
        }
    }

    [Fact]
    public void AnalogIOOfFiveTypes()
    {
        // Each value lies outside the next narrower type: -3000000000 is below int's range, 65000
        // is above short's and 10000000000 is above uint's, so a truncating round trip would fail
        // the final comparison.
        float f = 1.5f; short s = -2; long l = -3000000000L; ushort w = 65000; ulong d = 10000000000UL;
        Assert.Equal(0, QuickerIO.SetAO_Float(100, out f));
        Assert.Equal(0, QuickerIO.SetAO_Short(102, out s));
        Assert.Equal(0, QuickerIO.SetAO_Long(103, out l));
        Assert.Equal(0, QuickerIO.SetAO_Word(107, out w));
        Assert.Equal(0, QuickerIO.SetAO_DWord(108, out d));
        Assert.Equal(0, QuickerIO.GetAIO_Float(100, out float f2, 0));
        Assert.Equal(0, QuickerIO.GetAIO_Short(102, out short s2, 0));
        Assert.Equal(0, QuickerIO.GetAIO_Long(103, out long l2, 0));
        Assert.Equal(0, QuickerIO.GetAIO_Word(107, out ushort w2, 0));
        Assert.Equal(0, QuickerIO.GetAIO_DWord(108, out ulong d2, 0));
        Assert.Equal((f, s, l, w, d), (f2, s2, l2, w2, d2));
    }

    [Fact]
    public void ModbusCoilAndNegativeRegister()
    {
        Assert.Equal(0, Modbus.MBSetCoil(20, 1, 0));
        Assert.Equal(0, Modbus.MBGetCoil(20, out byte coil, 0));
        Assert.Equal(0, Modbus.MBSetReg(200, -1234, 0));
        Assert.Equal(0, Modbus.MBGetReg(200, out short reg, 0));
        Assert.Equal((1, -1234), (coil, reg));
    }

    [Fact]
    public void UserShareCoil()
    {
        Assert.Equal(0, UserShare.UserSetCoil(30, 1));
        Assert.Equal(0, UserShare.UserGetCoil(30, out byte coil));
        Assert.Equal(1, coil);
    }

    [Fact]
    public void UserShareString()
    {
        // The trailing zero byte is stored too; only the first text.Length bytes of the read
        // buffer are compared.
        byte[] text = "Quicker 1\0"u8.ToArray(), read = new byte[256];
        Assert.Equal(0, UserShare.UserSetReg_Str(300, text));
        Assert.Equal(0, UserShare.UserGetReg_Str(300, read));
        Assert.Equal(text, read[..text.Length]);
    }

    [Fact]
    public void UserShareNumbers()
    {
        float f = -2.25f; int l = -123456789;
        Assert.Equal(0, UserShare.UserSetReg_Float(400, out f));
        Assert.Equal(0, UserShare.UserSetReg_Long(402, out l));
        Assert.Equal(0, UserShare.UserGetReg_Float(400, out float f2));
        Assert.Equal(0, UserShare.UserGetReg_Long(402, out int l2));
        Assert.Equal((f, l), (f2, l2));
        // -5 checks the sign and 300 a value above 255, both carried through int arguments.
        foreach (int value in new[] { -5, 300 })
        {
            int set = value;
            Assert.Equal(0, UserShare.UserSetReg_Short(404, out set));
            Assert.Equal(0, UserShare.UserGetReg_Short(404, out int read));
            Assert.Equal(value, read);
        }
        // Quicker is stopped here, so the read must fail; the next fact's constructor starts it
        // again.
        Assert.Equal(0, Quicker.System.StopQuicker());
        Assert.NotEqual(0, UserShare.UserGetReg_Short(404, out _));
    }
}
