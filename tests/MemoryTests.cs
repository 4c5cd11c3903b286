/*
 * Checks that Memory writes a float into a live process at the given address and nowhere else. An
 * 8-byte block in this process is zeroed, 0.7854 is written at offset 4, and the Memory is
 * disposed. The first four bytes must still read 0, and the last four must hold the float.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DrivingModes.CheatEngine;
using Xunit;

namespace DrivingModes.Tests
{
    public class MemoryTests
    {
        [Fact]
        public void WriteFloatLandsInTheProcessMemory()
        {
            IntPtr block = Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt64(block, 0);
                using (var memory = new Memory(Process.GetCurrentProcess()))
                {
                    memory.WriteFloat(block + 4, 0.7854f);
                }
                Assert.Equal(0, Marshal.ReadInt32(block));
                Assert.Equal(0.7854f, BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(block, 4)), 0));
            }
            finally
            {
                Marshal.FreeHGlobal(block);
            }
        }
    }
}
