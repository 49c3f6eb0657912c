/* Stand-in for the vendor's Quicker.dll, which talks to a Quicker controller; built by Quicker.targets.
 * Written from the C# callers in src/Project1. It keeps the controller's memory in the process: a Modbus
 * map of coils and 16-bit registers, and a user share area of its own, indexed by address. 0 is success;
 * while not started every data call returns 1 and changes nothing; a value past the last register, or a
 * string with no NUL in its first 256 bytes, returns 2. */
#include <stdint.h>
#include <string.h>

#define SIZE 65536

static uint8_t started;
static uint8_t coils[SIZE], user_coils[SIZE];
static uint16_t regs[SIZE], user_regs[SIZE];

static uint8_t coil(uint8_t *table, uint16_t addr, uint8_t *status, int set)
{
    if (!started) return 1;
    if (set) table[addr] = *status != 0; else *status = table[addr];
    return 0;
}

/* A value of n bytes takes (n + 1) / 2 registers from addr on. */
static uint8_t reg(uint16_t *table, uint16_t addr, void *value, unsigned n, int set)
{
    if (!started) return 1;
    if (addr + (n + 1) / 2 > SIZE) return 2;
    if (set) memcpy(table + addr, value, n); else memcpy(value, table + addr, n);
    return 0;
}

uint8_t StartQuicker(uint8_t iMode) { started = 1; return 0; }
uint8_t StopQuicker(void) { started = 0; return 0; }
uint8_t GetVersion(void) { return 1; }

/* iAttribute and iAttr are reserved, always 0. */
#define COIL(name, table, set, ...) \
    uint8_t name(uint16_t a, uint8_t v __VA_ARGS__) { return coil(table, a, &v, set); }
#define COIL_GET(name, table, ...) \
    uint8_t name(uint16_t a, uint8_t *v __VA_ARGS__) { return coil(table, a, v, 0); }
#define REG(name, table, type, set, ...) \
    uint8_t name(uint16_t a, type *v __VA_ARGS__) { return reg(table, a, v, sizeof *v, set); }

COIL(SetDO, coils, 1)
COIL_GET(GetDIO, coils, , uint8_t attr)
COIL(MBSetCoil, coils, 1, , uint8_t attr)
COIL_GET(MBGetCoil, coils, , uint8_t attr)
COIL(UserSetCoil, user_coils, 1)
COIL_GET(UserGetCoil, user_coils)

REG(SetAO_Float, regs, float, 1)
REG(SetAO_Short, regs, int16_t, 1)
REG(SetAO_Long, regs, int64_t, 1)
REG(SetAO_Word, regs, uint16_t, 1)
REG(SetAO_DWord, regs, uint64_t, 1)
REG(GetAIO_Float, regs, float, 0, , uint8_t attr)
REG(GetAIO_Short, regs, int16_t, 0, , uint8_t attr)
REG(GetAIO_Long, regs, int64_t, 0, , uint8_t attr)
REG(GetAIO_Word, regs, uint16_t, 0, , uint8_t attr)
REG(GetAIO_DWord, regs, uint64_t, 0, , uint8_t attr)
REG(MBGetReg, regs, int16_t, 0, , uint8_t attr)
uint8_t MBSetReg(uint16_t a, int16_t v, uint8_t attr) { return reg(regs, a, &v, sizeof v, 1); }

REG(UserSetReg_Float, user_regs, float, 1)
REG(UserGetReg_Float, user_regs, float, 0)
REG(UserSetReg_Long, user_regs, int32_t, 1)
REG(UserGetReg_Long, user_regs, int32_t, 0)

/* Keeps the low 16 bits of the int in one register. */
uint8_t UserSetReg_Short(uint16_t a, int32_t *v)
{
    uint16_t low = (uint16_t)*v;
    return reg(user_regs, a, &low, sizeof low, 1);
}

/* One register as an unsigned 0..65535; iDType 0 is the only type called. */
uint8_t UserGetReg(uint16_t a, int64_t *v, uint8_t iDType)
{
    uint16_t value;
    uint8_t rc = reg(user_regs, a, &value, sizeof value, 0);
    if (rc == 0) *v = value;
    return rc;
}

/* A NUL-terminated string, two bytes a register; with no NUL in 256 bytes it is refused as too long. */
uint8_t UserSetReg_Str_for_Soft_GRAF(uint16_t a, uint8_t *msg)
{
    size_t len = strnlen((const char *)msg, 256);
    return reg(user_regs, a, msg, len < 256 ? len + 1 : 2 * SIZE, 1);
}

uint8_t UserGetReg_Str_for_Soft_GRAF(uint16_t a, uint8_t *msg)
{
    const uint8_t *bytes = (const uint8_t *)(user_regs + a);
    size_t i = 0, end = (size_t)(SIZE - a) * 2;
    if (!started) return 1;
    do msg[i] = bytes[i]; while (bytes[i] && ++i < 256 && i < end);
    return 0;
}
