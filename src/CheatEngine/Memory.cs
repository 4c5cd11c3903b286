/*
 * Writes float values into another process's memory, choosing one route in the constructor by
 * platform: a Windows process handle opened with VM-operation and VM-write rights, or a write-only
 * stream on the process's /proc mem file. Only one of processHandle and processMemory gets a
 * value. WriteFloat and Dispose both branch on whether processMemory is null, so they follow the
 * route the constructor picked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace DrivingModes.CheatEngine
{
    /// <summary>
    /// Writes values into the memory of another process: through WriteProcessMemory on Windows, and through
    /// /proc/&lt;pid&gt;/mem elsewhere.
    /// </summary>
    public class Memory : IDisposable
    {
        private const int PROCESS_VM_OPERATION = 0x8;
        private const int PROCESS_VM_WRITE = 0x20;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(int access, bool inheritHandle, int processId);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteProcessMemory(IntPtr process, IntPtr address, byte[] buffer, int size, out IntPtr written);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        private readonly IntPtr processHandle;
        private readonly FileStream processMemory;

        public Memory(Process process)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                processHandle = OpenProcess(PROCESS_VM_OPERATION | PROCESS_VM_WRITE, false, process.Id);
            }
            else
            {
                // In this file, offsets are the target's virtual addresses, which is why
                // WriteFloat can seek straight to the address it is given.
                processMemory = new FileStream("/proc/" + process.Id + "/mem", FileMode.Open, FileAccess.Write);
            }
        }

        public void WriteFloat(IntPtr address, float value)
        {
            // A float gives four bytes in the machine's own byte order. These bytes are written
            // unchanged on both routes.
            byte[] bytes = BitConverter.GetBytes(value);
            if (processMemory == null)
            {
                IntPtr written;
                WriteProcessMemory(processHandle, address, bytes, bytes.Length, out written);
            }
            else
            {
                processMemory.Seek(address.ToInt64(), SeekOrigin.Begin);
                processMemory.Write(bytes, 0, bytes.Length);
                // FileStream buffers writes, so without Flush the bytes could stay in the buffer
                // and not reach the other process until later or at Dispose.
                processMemory.Flush();
            }
        }

        public void Dispose()
        {
            if (processMemory == null)
            {
                CloseHandle(processHandle);
            }
            else
            {
                processMemory.Dispose();
            }
        }
    }
}
